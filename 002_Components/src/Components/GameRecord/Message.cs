using System;
using System.Collections.Generic;

namespace Components.GameRecord
{
    /// <summary>
    /// One recorded message: its fields (the header first) and the ticks it was received or sent at. A struct,
    /// so that a search that finds none gives one whose Data is null.
    /// </summary>
    [Serializable]
    public struct Message
    {
        public long TimeTicks;
        public List<string> Data;
    }
}
