/*
 * Turns a space-separated card string into a lazy sequence of {:suit :num} maps and installs that
 * function as the root of the assign-cards-str->suit-num var. AssignCardsParser splits the string
 * on single spaces and maps CardToSuitNumMap over the tokens. CardToSuitNumMap takes the first and
 * second character of each token and turns each into a keyword. core_expr_32.eval must run before
 * callers use the var, or its root stays unbound.
 */
using System.Text.RegularExpressions;
using clojure.lang;

/// <summary>
/// Converts one card token into {:suit k :num k}. For "h2", first gives \h, which becomes "h" and
/// then :h. Second gives \2, which becomes :2. The result is {:suit :h :num :2}. Characters after
/// the second are ignored, so "dt" and "dtx" give the same map.
/// </summary>
public class CardToSuitNumMap : AFunction
{
    internal static Keyword SuitKeyword;
    internal static Keyword NumKeyword;
    internal static Var KeywordVar;
    internal static Var StrVar;
    internal static Var SecondVar;
    internal static Var FirstVar;

    static CardToSuitNumMap()
    {
        SuitKeyword = Keyword.intern(null, "suit");
        NumKeyword = Keyword.intern(null, "num");
        KeywordVar = RT.var("clojure.core", "keyword");
        StrVar = RT.var("clojure.core", "str");
        SecondVar = RT.var("clojure.core", "second");
        FirstVar = RT.var("clojure.core", "first");
    }

    public CardToSuitNumMap()
    {
    }

    private static Keyword ToKeyword(object character)
    {
        // keyword needs a string, so the character is first passed through str. The cast assumes
        // str returns a string.
        string text = (string)((IFn)StrVar.getRawRoot()).invoke(character);
        return (Keyword)((IFn)KeywordVar.getRawRoot()).invoke(text);
    }

    public APersistentMap invokeTyped(object card)
    {
        // mapUniqueKeys requires distinct keys. :suit and :num always are.
        return (APersistentMap)RT.mapUniqueKeys(new object[] {
            SuitKeyword, ToKeyword(((IFn)FirstVar.getRawRoot()).invoke(card)),
            NumKeyword, ToKeyword(((IFn)SecondVar.getRawRoot()).invoke(card)) });
    }

    public override object invoke(object card)
    {
        return invokeTyped(card);
    }

    public override bool HasArity(int arity)
    {
        return arity == 1;
    }
}

public class AssignCardsParser : AFunction
{
    internal static Keyword SuitKeyword;
    internal static Keyword NumKeyword;
    internal static Keyword StartLineKeyword;
    internal static Keyword SourceSpanKeyword;
    internal static Keyword EndColumnKeyword;
    internal static Keyword ColumnKeyword;
    internal static Keyword LineKeyword;
    internal static Keyword EndLineKeyword;
    internal static Keyword StartColumnKeyword;
    internal static Var KeywordVar;
    internal static Var MapVar;
    internal static Var StrVar;
    internal static Var SecondVar;
    internal static Var SplitVar;
    internal static Var FirstVar;

    static AssignCardsParser()
    {
        SuitKeyword = Keyword.intern(null, "suit");
        NumKeyword = Keyword.intern(null, "num");
        StartLineKeyword = Keyword.intern(null, "start-line");
        SourceSpanKeyword = Keyword.intern(null, "source-span");
        EndColumnKeyword = Keyword.intern(null, "end-column");
        ColumnKeyword = Keyword.intern(null, "column");
        LineKeyword = Keyword.intern(null, "line");
        EndLineKeyword = Keyword.intern(null, "end-line");
        StartColumnKeyword = Keyword.intern(null, "start-column");
        KeywordVar = RT.var("clojure.core", "keyword");
        MapVar = RT.var("clojure.core", "map");
        StrVar = RT.var("clojure.core", "str");
        SecondVar = RT.var("clojure.core", "second");
        SplitVar = RT.var("clojure.string", "split");
        FirstVar = RT.var("clojure.core", "first");
    }

    public AssignCardsParser()
    {
    }

    /// <summary>
    /// The attached map holds only source-position metadata and does not change behaviour. withMeta
    /// returns a new function instance carrying it.
    /// </summary>
    public override object invoke(object assignCardsStr)
    {
        object toSuitNum = ((IObj)new CardToSuitNumMap()).withMeta((IPersistentMap)RT.mapUniqueKeys(new object[] {
            LineKeyword, 252,
            ColumnKeyword, 14,
            SourceSpanKeyword, RT.mapUniqueKeys(new object[] {
                StartLineKeyword, 252,
                StartColumnKeyword, 14,
                EndLineKeyword, 253,
                EndColumnKeyword, 56 }) }));
        // The pattern is a single space, so separators must be exactly one space each. A doubled
        // space puts an extra token in the sequence.
        object cards = ((IFn)SplitVar.getRawRoot()).invoke(assignCardsStr, new Regex(" "));
        // map is lazy. Each token is converted only when the sequence is consumed, so a bad token
        // fails at that point and not at this call.
        return ((IFn)MapVar.getRawRoot()).invoke(toSuitNum, cards);
    }

    public override bool HasArity(int arity)
    {
        return arity == 1;
    }
}

namespace a.gd
{
    public static class core_expr_32
    {
        public static void eval()
        {
            Var assignCards = RT.var("nornerio.gd.core", "assign-cards-str->suit-num");
            assignCards.bindRoot(new AssignCardsParser());
            // Replaces the var's metadata with arglists and a doc string. The doc string gives the
            // input format, for example "sa sa h2 c3 dt jb jr".
            assignCards.setMeta((IPersistentMap)RT.mapUniqueKeys(new object[] {
                Keyword.intern(null, "arglists"), PersistentList.create(new object[] {
                    RT.vector(new object[] {
                        Symbol.intern(null, "assign-cards-str") }) }),
                Keyword.intern(null, "doc"), "将做牌字符串转换为只有suit和num的简化牌列表\n  做牌字符串由多张牌加空格号分开的一个字符串，每张牌由花色字符和点数字符构成，如：\"sa sa h2 c3 dt jb jr\"",
                Keyword.intern(null, "source-span"), RT.mapUniqueKeys(new object[] {
                    Keyword.intern(null, "start-line"), 247,
                    Keyword.intern(null, "start-column"), 2,
                    Keyword.intern(null, "end-line"), 253,
                    Keyword.intern(null, "end-column"), 59 }),
                Keyword.intern(null, "column"), 2,
                Keyword.intern(null, "line"), 247,
                Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc" }));
        }
    }
}
