/*
 * Topic message carrying a key; WorldInputManager publishes it for Escape.
 */
using UnityEngine;

namespace Components.WorldInput
{
    /// <summary>
    /// 使用按键话题。
    /// </summary>
    public class PressKeyTopic
    {
        public KeyCode KeyCode;
    }

}
