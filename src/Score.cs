/// <summary>
/// Holds one high score value and whether it was a full pull.
/// </summary>
public class Score
{
    public float score;
    public bool fullPull;
    
    public Score(float pScore, bool pFullPull) {
        score = pScore;
        fullPull = pFullPull;
    }
}
