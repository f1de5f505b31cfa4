/*
 * Implements part of the Game protocol for BTGame, a record of state and properties, by calling
 * engine functions through vars and reshaping their results. Advancing rebuilds the record with
 * the new state, and summary and winner are wrapped as a single round. Protocol methods the engine
 * lacks throw NotImplementedException. The record's two fields and its extra keys are also exposed
 * as a seq, an enumerator and datafied data.
 */
using System;
using System.Collections;
using clojure.lang;

namespace norsavel.big_two_api {
    public partial class BTGame {
        public object _advance(object move) {
            // BTGameCtorVar is deref'd rather than read as a raw root, so a thread binding of it
            // is used. properties are carried over unchanged, and only state changes.
            return ((IFn) BTGameCtorVar.deref()).invoke(((IFn) AdvanceVar.getRawRoot()).invoke(state, move), properties);
        }

        /// <summary>
        /// The hand's summary as a one-round summary: its record in [:rounds :records] and as :final.
        /// </summary>
        public object _summary() {
            object summary = ((IFn) SummaryVar.getRawRoot()).invoke(state);
            // Both entries hold the same object, so a summary s gives {:rounds {:records [s]}
            // :final s}.
            return RT.mapUniqueKeys(RoundsKeyword, RT.mapUniqueKeys(RecordsKeyword, RT.vector(summary)), FinalKeyword, summary);
        }

        /// <summary>
        /// The winning seats, as one round's record and as :final.
        /// </summary>
        public object _winner() {
            object winner = ((IFn) WinnerVar.getRawRoot()).invoke(state);
            return RT.mapUniqueKeys(RoundsKeyword, RT.mapUniqueKeys(RecordsKeyword, RT.vector(winner)), FinalKeyword, winner);
        }

        public object _robot_play(object pos, object plays) {
            return ((IFn) RobotPlayVar.getRawRoot()).invoke(state, pos, plays);
        }

        public object _instantiate_moves(object pos, object plays) => throw new NotImplementedException("BTGame does not implement -instantiate-moves");

        public object _combi_types(object cards) => throw new NotImplementedException("BTGame does not implement -combi-types");

        public object _combi_types(object cards, object option) => throw new NotImplementedException("BTGame does not implement -combi-types");

        public object _next_acts() => throw new NotImplementedException("BTGame does not implement -next-acts");

        public object _hide_should_not_know(object pos, object kind, object target) => throw new NotImplementedException("BTGame does not implement -hide-should-not-know");

        public ISeq seq() {
            // The two field entries come first, then the entries of __extmap. If __extmap is nil,
            // the seq still holds the two fields.
            return (ISeq) ((IFn) SeqVar.getRawRoot()).invoke(((IFn) ConcatVar.getRawRoot()).invoke(RT.vector(MapEntry.create(StateKeyword, state), MapEntry.create(PropertiesKeyword, properties)), __extmap));
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return new RecordEnumerable(this, RT.vector(StateKeyword, PropertiesKeyword), RT.iter(__extmap)).GetEnumerator();
        }

        /// <summary>
        /// The state and the properties as data, with :ctor naming bt-game to rebuild the game.
        /// </summary>
        public object datafy() {
            // state is datafied once, at its top level, while properties go through postwalk so
            // that every nested value is datafied.
            return ((IFn) WithMetaVar.getRawRoot()).invoke(RT.mapUniqueKeys(StateKeyword, ((IFn) DatafyVar.getRawRoot()).invoke(state), PropertiesKeyword, ((IFn) PostwalkVar.getRawRoot()).invoke(DatafyVar.getRawRoot(), properties)),
                RT.mapUniqueKeys(CtorKeyword, Symbol.intern(null, "bt-game")));
        }
    }
}
