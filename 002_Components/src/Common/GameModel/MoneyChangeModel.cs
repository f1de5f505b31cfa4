using System;

namespace Common.GameModel
{
    /// <summary>Money flying between view seats; onStartFlyHeart runs as the hearts fly.</summary>
    public class MoneyChangeModel
    {
        public class Change
        {
            public int index;
            public long delta;
        }

        public Change[] changes;
        public Action onStartFlyHeart;
    }
}
