/// <summary>
/// Controller of the 16-card table (SC1): GameJoker's game on sixteen ButtonJJ cards, rank 0-3
/// (A, J, Q, K) then suit, with a GroupButtonJJ for each suit row and each rank column.
/// </summary>
public class Game16C : GameJoker
{
}
