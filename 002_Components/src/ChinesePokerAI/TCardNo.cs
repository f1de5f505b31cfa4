namespace ChinesePokerAI
{
    /// <summary>
    /// A card of a colour and a point: colour * 100 + point (e.g. the heart 5 is 305), which is also the
    /// face index of its card object. See CardsCommon.
    /// </summary>
    public enum TCardNo
    {
        cnNone = 0,
    }
}
