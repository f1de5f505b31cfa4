using Nornerio.CoreData.Prop;

namespace Components.Prop
{
    /// <summary>
    /// The quick prop package. Partial: here what the prop hyperlinks open: a prop shown, used or given away,
    /// and the package refreshed.
    /// </summary>
    public partial class FastPropPackageCtrler : SubCtrler
    {
        public readonly PropUseCtrler propUseCtrler = new PropUseCtrler();

        /// <summary>What the package's views show: a prop's panel, a prop to give away, or a refresh.</summary>
        public class Model
        {
            public Property panelProperty;
            public PropEffectMode effectMode;
            public bool arrange;
            public string text;
            public Property transferProperty;
            public string refreshPropId;
            public string refreshTarget;
        }

        public void ShowPropPanel(Property property, PropEffectMode effectMode, bool arrange = false, string text = null) =>
            PushToViewNoBlocking(new Model { panelProperty = property, effectMode = effectMode, arrange = arrange, text = text });

        public void Transfer(Property property) => PushToViewNoBlocking(new Model { transferProperty = property });

        public void RefreshFastPropPackage(string propId, string refreshTarget = null) =>
            PushToViewNoBlocking(new Model { refreshPropId = propId, refreshTarget = refreshTarget });
    }
}
