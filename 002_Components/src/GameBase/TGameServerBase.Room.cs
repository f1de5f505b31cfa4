namespace GameBase
{
    public partial class TGameServerBase
    {
        /// <summary>The game server of a field of the client system; none for no field.</summary>
        public static TGameServerBase Convert(object field) => field == null ? null : new TGameServerBase { rawData = field };
    }
}
