namespace Nornerio.CoreData.Prop
{
    public static class ExtendProperty
    {
        /// <summary>The prop's own effect mode, or def when it has none.</summary>
        public static PropEffectMode GetPropEffectModeOrDefault(this Property property, PropEffectMode def) =>
            property.effectMode ?? def;
    }
}
