public partial class AdvanceGameHandler
{
    /// <summary>
    /// Both handlers ignore state and pass options, with their own keyword, to HyperlinkEvent.Of.
    /// </summary>
    public object invokeTyped(object state, object options) => HyperlinkEvent.Of(options, AdvanceGameKeyword);
}

public partial class SelectCardHandler
{
    public object invokeTyped(object state, object options) => HyperlinkEvent.Of(options, SelectCardKeyword);
}
