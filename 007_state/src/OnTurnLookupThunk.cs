/*
 * Speeds up keyword lookup of on-turn on a BTGameState. get checks that the target's class is
 * identical to the class captured at creation and then returns its OnTurn field. Any other target
 * gets the thunk itself back, which marks a miss.
 */
using clojure.lang;

public sealed class OnTurnLookupThunk : IObj, ILookupThunk
{
    private readonly object targetClass;
    private readonly IPersistentMap metadata;

    public OnTurnLookupThunk(object targetClass) => this.targetClass = targetClass;

    public OnTurnLookupThunk(IPersistentMap metadata, object targetClass)
      : this(targetClass) =>
      this.metadata = metadata;

    public object get(object target) => Util.identical((object)((IFn)(object)norsavel.big_two.state.BTGameState.ClassVar.getRawRoot()).invoke(target), this.targetClass) ? ((norsavel.big_two.state.BTGameState)target).OnTurn : (object)this;

    public IObj withMeta(IPersistentMap newMeta) => new OnTurnLookupThunk(newMeta, this.targetClass);

    public IPersistentMap meta() => this.metadata;
}
