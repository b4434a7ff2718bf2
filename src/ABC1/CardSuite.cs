namespace ABC1
{
    /// <summary>
    /// In the order CardAB indexes suits: Heart, Spade, Diamond, Club.
    /// </summary>
    public enum CardSuite
    {
        Heart, Spade, Diamond, Club
    }

    /// <summary>
    /// In the order CardAB indexes values: ACE (0) through KING (12).
    /// </summary>
    public enum CardValue
    {
        ACE, TWO, THREE, FOUR, FIVE, SIX, SEVEN, EIGHT, NINE, TEN, JACK, QUEEN, KING
    }
}
