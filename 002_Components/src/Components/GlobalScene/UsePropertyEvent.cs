/*
 * Holds one PropUseEffect in a public field and nothing else.
 */
using Components.Prop;

namespace Components.GlobalScene
{
    public class UsePropertyEvent
    {
        public PropUseEffect UseEffect;        // 使用道具
    }
}
