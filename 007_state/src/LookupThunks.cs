/*
 * Thunks for keyword lookups on BTGameState fields, one sealed class per field: MoveCount,
 * OnTable, players, rules, NextPos and GameOver. Each thunk holds the class it was made for. On
 * get, it asks the fn at the root of BTGameState.ClassVar for the target's class. Only an
 * identical class yields the field. Anything else yields the thunk itself, which the Clojure
 * lookup-site protocol reads as a miss. Metadata is carried separately and never affects a lookup.
 */
using clojure.lang;
using norsavel.big_two.state;

// Lookup thunks of BTGameState's other fields, like OnTurnLookupThunk: a target of another class
// gets the thunk itself back.
public sealed class ba : IObj, ILookupThunk
{
    /// <summary>
    /// Compared by reference through Util.identical, so an equal but distinct class object still
    /// misses.
    /// </summary>
    private readonly object targetClass;
    /// <summary>
    /// Null when the thunk is built with the one-argument constructor.
    /// </summary>
    private readonly IPersistentMap metadata;
    public ba(object targetClass) => this.targetClass = targetClass;
    public ba(IPersistentMap metadata, object targetClass) : this(targetClass) => this.metadata = metadata;
    /// <summary>
    /// The class fn is read from the var root on every call, so a rebinding of that root takes
    /// effect on the next lookup. The cast to BTGameState runs only after the class check has
    /// passed.
    /// </summary>
    public object get(object target) => Util.identical(((IFn)BTGameState.ClassVar.getRawRoot()).invoke(target), targetClass) ? ((BTGameState)target).MoveCount : this;
    /// <summary>
    /// Returns a new thunk for the same class rather than changing this one, so a thunk already in
    /// use keeps its metadata.
    /// </summary>
    public IObj withMeta(IPersistentMap newMeta) => new ba(newMeta, targetClass);
    public IPersistentMap meta() => metadata;
}
public sealed class bb : IObj, ILookupThunk
{
    private readonly object targetClass;
    private readonly IPersistentMap metadata;
    public bb(object targetClass) => this.targetClass = targetClass;
    public bb(IPersistentMap metadata, object targetClass) : this(targetClass) => this.metadata = metadata;
    public object get(object target) => Util.identical(((IFn)BTGameState.ClassVar.getRawRoot()).invoke(target), targetClass) ? ((BTGameState)target).OnTable : this;
    public IObj withMeta(IPersistentMap newMeta) => new bb(newMeta, targetClass);
    public IPersistentMap meta() => metadata;
}
public sealed class bc : IObj, ILookupThunk
{
    private readonly object targetClass;
    private readonly IPersistentMap metadata;
    public bc(object targetClass) => this.targetClass = targetClass;
    public bc(IPersistentMap metadata, object targetClass) : this(targetClass) => this.metadata = metadata;
    /// <summary>
    /// Reads the lower-case players member; bd below reads rules the same way, unlike the other
    /// four fields.
    /// </summary>
    public object get(object target) => Util.identical(((IFn)BTGameState.ClassVar.getRawRoot()).invoke(target), targetClass) ? ((BTGameState)target).players : this;
    public IObj withMeta(IPersistentMap newMeta) => new bc(newMeta, targetClass);
    public IPersistentMap meta() => metadata;
}
public sealed class bd : IObj, ILookupThunk
{
    private readonly object targetClass;
    private readonly IPersistentMap metadata;
    public bd(object targetClass) => this.targetClass = targetClass;
    public bd(IPersistentMap metadata, object targetClass) : this(targetClass) => this.metadata = metadata;
    public object get(object target) => Util.identical(((IFn)BTGameState.ClassVar.getRawRoot()).invoke(target), targetClass) ? ((BTGameState)target).rules : this;
    public IObj withMeta(IPersistentMap newMeta) => new bd(newMeta, targetClass);
    public IPersistentMap meta() => metadata;
}
public sealed class be : IObj, ILookupThunk
{
    private readonly object targetClass;
    private readonly IPersistentMap metadata;
    public be(object targetClass) => this.targetClass = targetClass;
    public be(IPersistentMap metadata, object targetClass) : this(targetClass) => this.metadata = metadata;
    public object get(object target) => Util.identical(((IFn)BTGameState.ClassVar.getRawRoot()).invoke(target), targetClass) ? ((BTGameState)target).NextPos : this;
    public IObj withMeta(IPersistentMap newMeta) => new be(newMeta, targetClass);
    public IPersistentMap meta() => metadata;
}
public sealed class bf : IObj, ILookupThunk
{
    private readonly object targetClass;
    private readonly IPersistentMap metadata;
    public bf(object targetClass) => this.targetClass = targetClass;
    public bf(IPersistentMap metadata, object targetClass) : this(targetClass) => this.metadata = metadata;
    public object get(object target) => Util.identical(((IFn)BTGameState.ClassVar.getRawRoot()).invoke(target), targetClass) ? ((BTGameState)target).GameOver : this;
    public IObj withMeta(IPersistentMap newMeta) => new bf(newMeta, targetClass);
    public IPersistentMap meta() => metadata;
}
