/*
 * Installs sort-combis when eval runs, binding the Var's root to a new SortCombisFn. It then
 * attaches metadata giving one argument list, a doc string that says it sorts several card-type
 * combinations, and source location.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using clojure.lang;
using Object = System.Object;

namespace a.gd
{
    public static class combination_expr_23
    {
        public static void eval()
        {
            // RT.var returns the Var interned under this namespace and name, creating it if
            // absent.
            Var var2 = RT.var("nornerio.gd.combination" , "sort-combis");
            var2.bindRoot((object) new SortCombisFn());
            // This map replaces any existing metadata on the Var, including earlier doc or
            // arglists entries.
            var2.setMeta((IPersistentMap) (APersistentMap) RT.mapUniqueKeys(new Object[]
            {
                (object) Keyword.intern((string) null , "arglists") , 
                PersistentList.create((IList) new Object[]
                {
                    (object) (APersistentVector) RT.vector(new Object[]
                    {
                        (object) Symbol.intern((string) null , "combis")
                    })
                }) , 
                (object) Keyword.intern((string) null , "doc") , 
                (object) "对多个牌型组合进行排序" , 
                (object) Keyword.intern((string) null , "source-span") , 
                (object) (APersistentMap) RT.mapUniqueKeys(new Object[]
                {
                    (object) Keyword.intern((string) null , "start-line") , 
                    (object) 260, 
                    (object) Keyword.intern((string) null , "start-column") , 
                    (object) 2, 
                    (object) Keyword.intern((string) null , "end-line") , 
                    (object) 265, 
                    (object) Keyword.intern((string) null , "end-column") , 
                    (object) 17
                }) , 
                (object) Keyword.intern((string) null , "column") , 
                (object) 2, 
                (object) Keyword.intern((string) null , "line") , 
                (object) 260, 
                (object) Keyword.intern((string) null , "file") , 
                (object)
                    "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/combination.cljc"
            }));
        }
    }
}
