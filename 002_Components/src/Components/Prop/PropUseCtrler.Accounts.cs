using System;
using Components.DataCenter;
using Nornerio.CoreData.Prop;
using UniRx;

namespace Components.Prop
{
    /// <summary>
    /// Uses props. Partial: here the use a prop hyperlink asks for.
    /// </summary>
    public partial class PropUseCtrler : SubCtrler
    {
        /// <summary>Uses the prop at the prop server; the prop as it is after, kept in App.database.</summary>
        public IObservable<Property> UseProperty(Property property) =>
            Observable.Defer(() => App.dataUpdater.UseProp(property).ToObservable());
    }
}
