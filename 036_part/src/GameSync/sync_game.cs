/*
 * Sets up nornerio.sync-game. The header classes switch into the namespace, run its loader and
 * record it as loaded. Each numbered class after that binds one var to a function object and gives
 * it :arglists metadata. The vars come in named pairs: object->edn and edn->object, edn->str and
 * str->edn, object->str and str->object, and the two form walkers. They are followed by selectors
 * over a history.
 */
using clojure.lang;

namespace GameSync.data_sync
{
    /// <summary>
    /// The nornerio.sync-game header: switches into the namespace and requires clojure.walk,
    /// clojure.edn and the namespace's impl and utils.
    /// </summary>
    public static class effect_expr_2
    {
        /// <summary>
        /// in-ns makes the namespace current, creating it if needed, before the loader runs its
        /// requires.
        /// </summary>
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.sync-game"));
            ((IFn)new SyncGameNamespaceLoader()).invoke();
        }
    }
}

namespace GameSync
{
    /// <summary>
    /// The header's last step: nornerio.sync-game joins *loaded-libs*.
    /// </summary>
    public static class sync_game_expr_2
    {
        public static void eval()
        {
            // The two symbols always differ, so the transaction always runs. The comparison
            // matches the guard that the ns macro puts around adding a library to the loaded libs.
            if (!Symbol.intern(null, "nornerio.sync-game").Equals(Symbol.intern(null, "clojure.core")))
            {
                LockingTransaction.runInTransaction(new SyncGameRefUpdater());
            }
        }
    }

    public static class sync_game_expr_3
    {
        public static void eval()
        {
            // One argument, obj. The :arglists value is a list holding one argument vector per
            // arity.
            Var v = RT.var("nornerio.sync-game", "object->edn");
            v.bindRoot(new DatafyWalker());
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "obj")) })));
        }
    }

    public static class sync_game_expr_4
    {
        public static void eval()
        {
            // One argument, edn.
            Var v = RT.var("nornerio.sync-game", "edn->object");
            v.bindRoot(new RecordDatafier());
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "edn")) })));
        }
    }

    public static class sync_game_expr_5
    {
        public static void eval()
        {
            // The metadata gives two arities, [edn] and [edn compress?].
            Var v = RT.var("nornerio.sync-game", "edn->str");
            v.bindRoot(new EdnCompressor());
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "edn")), RT.vector(Symbol.intern(null, "edn"), Symbol.intern(null, "compress?")) })));
        }
    }

    public static class sync_game_expr_6
    {
        public static void eval()
        {
            // One argument, s, the string form.
            Var v = RT.var("nornerio.sync-game", "str->edn");
            v.bindRoot(new EdnDecompressor());
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "s")) })));
        }
    }

    public static class sync_game_expr_7
    {
        public static void eval()
        {
            // Two arities, [obj] and [obj compress?], the same shape as edn->str.
            Var v = RT.var("nornerio.sync-game", "object->str");
            v.bindRoot(new ObjectToEdnString());
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "obj")), RT.vector(Symbol.intern(null, "obj"), Symbol.intern(null, "compress?")) })));
        }
    }

    public static class sync_game_expr_8
    {
        public static void eval()
        {
            // One argument, s, with no compress? flag, as in str->edn.
            Var v = RT.var("nornerio.sync-game", "str->object");
            v.bindRoot(new EdnStringToObject());
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "s")) })));
        }
    }

    public static class sync_game_expr_9
    {
        public static void eval()
        {
            // Takes any form, obj among them, so it covers whole nested structures rather than one
            // record.
            Var v = RT.var("nornerio.sync-game", "record-in-form->string");
            v.bindRoot(new ObjectStringWalker());
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "form")) })));
        }
    }

    public static class sync_game_expr_10
    {
        public static void eval()
        {
            // One argument, form, the counterpart of record-in-form->string.
            Var v = RT.var("nornerio.sync-game", "string-in-form->record");
            v.bindRoot(new StringObjectWalker());
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "form")) })));
        }
    }

    public static class sync_game_expr_11
    {
        public static void eval()
        {
            // Takes only the history, like last-operation below.
            Var v = RT.var("nornerio.sync-game", "latest-state");
            v.bindRoot(new LatestStateSelector());
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "history")) })));
        }
    }

    public static class sync_game_expr_12
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.sync-game", "last-operation");
            v.bindRoot(new LastOperationSelector());
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "history")) })));
        }
    }

    public static class sync_game_expr_13
    {
        public static void eval()
        {
            // Two arguments, a history and one sn. operations-in-sns below takes a collection,
            // sns, in place of the single sn.
            Var v = RT.var("nornerio.sync-game", "operations-since-sn");
            v.bindRoot(new OperationsSinceSn());
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "history"), Symbol.intern(null, "sn")) })));
        }
    }

    public static class sync_game_expr_14
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.sync-game", "operations-in-sns");
            v.bindRoot(new OperationsInSnSet());
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "history"), Symbol.intern(null, "sns")) })));
        }
    }
}
