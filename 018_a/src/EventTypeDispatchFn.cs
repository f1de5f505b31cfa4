/*
 * Serves as the dispatch function of effect-as-data-sync. It ignores the context and returns the
 * event's :event/type, so {:event/type :add-visible-fields} selects that method and a missing type
 * (nil) falls to :default.
 */
using clojure.lang;

public class EventTypeDispatchFn : AFunction
{
  internal static Keyword EventTypeKey;
  static EventTypeDispatchFn()
  {
    EventTypeKey = Keyword.intern("event", "type");
  }
  public EventTypeDispatchFn()
  {
  }
  public override object invoke(object
  context, object evt)
  {
    return ((IFn)(object)(Keyword)EventTypeKey).invoke((object)evt);
  }
  public override bool HasArity(int arity)
  {
    if (arity != 2)
    {
      return false;
    }
    return true;
  }
}
