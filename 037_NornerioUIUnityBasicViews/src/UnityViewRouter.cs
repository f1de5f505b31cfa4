/*
 * Resolves a route pair [type value] to a scene object. A name route finds an active GameObject
 * with that name, and any other type gives null.
 */
using Nornerio.ClojureTool;
using UnityEngine;

namespace Nornerio.UI.Unity.BasicViews {
    public static class UnityViewRouter {
        private static readonly clojure.lang.IFn Nth = Clj.Var("clojure.core", "nth");

        private static readonly clojure.lang.Keyword KeyName = Clj.Keyword("name");

        public static GameObject Default(GameObject rawGameObject, object route) {
            var type = Nth.invoke(route, 0);
            var value = Nth.invoke(route, 1);
            if (KeyName.Equals(type)) {
                return GameObject.Find(value.CastString());
            }

            return null;
        }
    }
}
