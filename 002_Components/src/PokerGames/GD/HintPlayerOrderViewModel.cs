namespace PokerGames.GD
{
    /// <summary>A player's finish order (0 first), shown at the table's angle of the seat after Delay seconds.</summary>
    public class HintPlayerOrderViewModel
    {
        public bool Show;
        public bool ForAll;
        public int ForAngleIdx;
        public int Order;
        public float Delay;
        public bool IsEffectActive;
        public string MainText;
        public string SubText;
    }
}
