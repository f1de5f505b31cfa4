/*
 * Gives the GdGame record its map views and its results: seq lists the state and properties
 * entries followed by the extra-map entries, enumeration walks the same two fixed keys and then
 * the extra map, and datafy keeps only the two fields. _summary and _winner read the engine state
 * through vars and wrap the value in a rounds-and-final shape, and the other protocol members
 * throw NotSupportedException.
 */
namespace nornerio.gd_api
{
  public partial class GdGame
  {
    public clojure.@lang.ISeq seq()
    {
      // The two field entries always come first, so the result is never empty; concat appends the
      // entries of __extmap after them.
      return (clojure.@lang.ISeq) ((clojure.@lang.IFn) SeqVar.getRawRoot()).invoke(((clojure.@lang.IFn) ConcatVar.getRawRoot()).invoke(clojure.@lang.RT.vector(clojure.@lang.MapEntry.create(StateKey, state), clojure.@lang.MapEntry.create(PropertiesKey, properties)), __extmap));
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return new clojure.@lang.RecordEnumerable(this, clojure.@lang.RT.vector(StateKey, PropertiesKey), clojure.@lang.RT.iter(__extmap));
    }

    public object datafy()
    {
      // Keys held in __extmap are left out of this map.
      return clojure.@lang.RT.mapUniqueKeys(StateKey, state, PropertiesKey, properties);
    }

    /// <summary>
    /// The hand's summary is both the single round record and the final summary.
    /// </summary>
    public object _summary()
    {
      object summary = ((clojure.@lang.IFn) SummaryVar.getRawRoot()).invoke(state);
      // For a summary s this returns {:rounds {:records [s]} :final s}, the same value in both
      // places.
      return clojure.@lang.RT.mapUniqueKeys(RoundsKey, clojure.@lang.RT.mapUniqueKeys(RecordsKey, clojure.@lang.RT.vector(summary)), FinalKey, summary);
    }

    /// <summary>
    /// The winning seats, as the hand's one round record and as :final, like the summary.
    /// </summary>
    public object _winner()
    {
      // game-result is called on the state and the winner is read from its result with WinnerKey
      // used as a lookup function; a result without that key gives nil in both places.
      object winner = ((clojure.@lang.IFn) WinnerKey).invoke(((clojure.@lang.IFn) GameResultVar.getRawRoot()).invoke(state));
      return clojure.@lang.RT.mapUniqueKeys(RoundsKey, clojure.@lang.RT.mapUniqueKeys(RecordsKey, clojure.@lang.RT.vector(winner)), FinalKey, winner);
    }

    // Members of the Game protocol that the Guandan engine does not answer.
    public object _combi_type(object cards) => throw new global::System.NotSupportedException("nornerio.gd_api.GdGame/_combi_type");
    public object _hand_of(object pos) => throw new global::System.NotSupportedException("nornerio.gd_api.GdGame/_hand_of");
    public object _next_act() => throw new global::System.NotSupportedException("nornerio.gd_api.GdGame/_next_act");
    public object _next_pos() => throw new global::System.NotSupportedException("nornerio.gd_api.GdGame/_next_pos");
    public object _on_table() => throw new global::System.NotSupportedException("nornerio.gd_api.GdGame/_on_table");
    public object _on_turn() => throw new global::System.NotSupportedException("nornerio.gd_api.GdGame/_on_turn");
    public object _plays_from(object moves) => throw new global::System.NotSupportedException("nornerio.gd_api.GdGame/_plays_from");
    public object _possible_plays(object pos) => throw new global::System.NotSupportedException("nornerio.gd_api.GdGame/_possible_plays");
    public object _robot_play(object pos, object plays) => throw new global::System.NotSupportedException("nornerio.gd_api.GdGame/_robot_play");
  }
}
