/*
 * Installs the strength-order-point function when eval runs. It binds the Var's root to a new
 * StrengthOrderPoint and then attaches metadata. That metadata covers its argument list, which
 * destructures a single map by the keys type, level and point, plus its doc string and source
 * location. Both SortCombisFn and StrengthOrderKey read this root when they are called. Their
 * calls therefore depend on eval having run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using clojure.lang;
using Object = System.Object;

namespace a.gd
{
    public static class combination_expr_22
    {
        public static void eval()
        {
            Var var2 = RT.var("nornerio.gd.combination" , "strength-order-point");
            // bindRoot replaces any earlier root, so a repeated eval swaps in a new instance.
            var2.bindRoot((object) new StrengthOrderPoint());
            // setMeta replaces the whole metadata map rather than merging into it. The doc string
            // describes the score as 10000 × type value + 100 × level + point, so a type value of
            // 2 with level 3 and point 14 gives 20314. It also says the score only orders
            // combinations and must not decide whether one beats another.
            var2.setMeta((IPersistentMap) (APersistentMap) RT.mapUniqueKeys(new Object[]
            {
                (object) Keyword.intern((string) null , "arglists") , 
                PersistentList.create((IList) new Object[]
                {
                    (object) (APersistentVector) RT.vector(new Object[]
                    {
                        (object) (APersistentMap) RT.mapUniqueKeys(new Object[]
                        {
                            (object) Keyword.intern((string) null , "keys") , 
                            (object) (APersistentVector) RT.vector(new Object[]
                            {
                                (object) Symbol.intern((string) null , "type") , 
                                (object) Symbol.intern((string) null , "level") , 
                                (object) Symbol.intern((string) null , "point")
                            })
                        })
                    })
                }) , 
                (object) Keyword.intern((string) null , "doc") , 
                (object)
                    "计算牌型组合强度的排序分值,该分值用于支持所有的牌组合能够在一起进行排序，注意它不能用来判断一个牌组是否能压得过另一个牌组\n  该值由牌型强度的:type、:level、:point 三个值计算而来：\n     10000倍的type对应值 + 100倍的level值 + 1倍的point值\n     type对应值为(同花顺、天王炸在炸弹:bomb里)：\n       {:bomb 8 :connected-triples 7 :connected-pairs 6 :full-house 5 :straight 4 :triple 3 :pair 2 :single 1 :pass 0 :unplayable -1} " , 
                (object) Keyword.intern((string) null , "source-span") , 
                (object) (APersistentMap) RT.mapUniqueKeys(new Object[]
                {
                    (object) Keyword.intern((string) null , "start-line") , 
                    (object) 248, 
                    (object) Keyword.intern((string) null , "start-column") , 
                    (object) 2, 
                    (object) Keyword.intern((string) null , "end-line") , 
                    (object) 258, 
                    (object) Keyword.intern((string) null , "end-column") , 
                    (object) 16
                }) , 
                (object) Keyword.intern((string) null , "column") , 
                (object) 2, 
                (object) Keyword.intern((string) null , "line") , 
                (object) 248, 
                (object) Keyword.intern((string) null , "file") , 
                (object)
                    "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/combination.cljc"
            }));
        }
    }
}
