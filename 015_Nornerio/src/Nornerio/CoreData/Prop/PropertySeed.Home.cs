namespace Nornerio.CoreData.Prop
{
    public partial class PropertySeed
    {
        /// <summary>The seed's id, as the trades name it.</summary>
        public string seedId => id;
    }
}
