using System;
using System.Collections.Generic;
using ChinesePokerAI;
using GameBase;

namespace PokerGames.BT.Script
{
    /// <summary>A Big Two player's balance: the seat, and whether the win is a big one.</summary>
    public class BTPlayerBalance
    {
        public TSeatType seat;
        public bool isBigWin;
    }

    /// <summary>The big win of a Big Two hand: the winner and the cards of the win; onFinish runs when it is over.</summary>
    public class BTBalanceModel1
    {
        public bool show;
        public BTPlayerBalance winerBalance;
        public Action onFinish;
        public List<TCardNo> cards = new List<TCardNo>();

        public BTBalanceModel1()
        {
        }

        public BTBalanceModel1(bool show)
        {
            this.show = show;
        }
    }
}
