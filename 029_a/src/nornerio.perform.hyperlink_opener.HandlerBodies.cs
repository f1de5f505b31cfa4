public partial class StartPerformHandler
{
    /// <summary>
    /// Gives each perform hyperlink handler its typed body. The state argument is ignored, and the
    /// hyperlink arguments go with the handler's own event keyword to HyperlinkEvent.Of, whose
    /// result is returned. The seven handlers differ only in that keyword, so a new one follows
    /// this shape with its own keyword field.
    /// </summary>
    public object invokeTyped(object state, object hyperlinkArgs) => HyperlinkEvent.Of(hyperlinkArgs, StartPerformKeyword);
}

public partial class StopPerformHandler
{
    public object invokeTyped(object state, object hyperlinkArgs) => HyperlinkEvent.Of(hyperlinkArgs, StopPerformKeyword);
}

public partial class RegisterTimelineHandler
{
    public object invokeTyped(object state, object hyperlinkArgs) => HyperlinkEvent.Of(hyperlinkArgs, RegisterTimelineKeyword);
}

public partial class StartTimelineHandler
{
    public object invokeTyped(object state, object hyperlinkArgs) => HyperlinkEvent.Of(hyperlinkArgs, StartTimelineKeyword);
}

public partial class StopTimelineHandler
{
    public object invokeTyped(object state, object hyperlinkArgs) => HyperlinkEvent.Of(hyperlinkArgs, StopTimelineKeyword);
}

public partial class StartTimerHandler
{
    public object invokeTyped(object state, object hyperlinkArgs) => HyperlinkEvent.Of(hyperlinkArgs, StartTimerKeyword);
}

public partial class StopTimerHandler
{
    public object invokeTyped(object state, object hyperlinkArgs) => HyperlinkEvent.Of(hyperlinkArgs, StopTimerKeyword);
}
