namespace Components.Prop
{
    /// <summary>Analytics of the props: the host tables shown, the prop store opened.</summary>
    public static partial class GAImportProp
    {
        public static void ShowHostTable() => GA.Report("PropShowHostTable");

        /// <summary>Another player's table is shown; whether the user has a host table of their own.</summary>
        public static void ChangeHostTable(bool hasOwnHostTable) => GA.Report("PropChangeHostTable", hasOwnHostTable.ToString());

        public static void ShowMyHostTable() => GA.Report("PropShowMyHostTable");

        public static class PropStore
        {
            /// <summary>The store is asked for from the entry named.</summary>
            public static void RequireShow(string from) => GA.Report("PropStoreRequireShow", from);
        }
    }
}
