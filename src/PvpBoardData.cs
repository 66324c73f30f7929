/// <summary>
/// What a won versus battle earned, shown on the versus result board.
/// </summary>
public class PvpBoardData
{
    public int Honor;
    public int Score;
    public int Exp;
    // Grade of the win, 1 (S) to 5 (D).
    public int Rating;
}
