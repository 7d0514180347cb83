/*
 * Keeps the five high score entries in memory and moves them to and from PlayerPrefs. Each slot n
 * uses key nHS for the score and nFP for the full-pull flag, stored as 1 or 0. LoadScore fills all
 * five entries, using score 0 without full pull where a slot is missing. SaveScore writes them
 * back.
 */
using UnityEngine;

public class SaveData : MonoBehaviour {

    /// <summary>
    /// Ordered best first; index i maps to PlayerPrefs slot i + 1.
    /// </summary>
    public Score[] Scores = new Score[5];

    public void LoadScore()
    {
        // Only the HS key is checked; a missing FP key reads as 0 from GetInt, so the entry counts
        // as a distance result.
        if (PlayerPrefs.HasKey("1HS"))
        {
            bool fullPull;
            if (PlayerPrefs.GetInt("1FP") == 1)
            {
                fullPull = true;
            }
            else
            {
                fullPull = false;
            }
            Scores[0] = new Score(PlayerPrefs.GetFloat("1HS"), fullPull);
        }
        else
        {
            Scores[0] = new Score(0,false);
        }

        if (PlayerPrefs.HasKey("2HS"))
        {
            bool fullPull;
            if (PlayerPrefs.GetInt("2FP") == 1)
            {
                fullPull = true;
            }
            else
            {
                fullPull = false;
            }
            Scores[1] = new Score(PlayerPrefs.GetFloat("2HS"), fullPull);
        }
        else
        {
            Scores[1] = new Score(0,false);
        }

        if (PlayerPrefs.HasKey("3HS"))
        {
            bool fullPull;
            if (PlayerPrefs.GetInt("3FP") == 1)
            {
                fullPull = true;
            }
            else
            {
                fullPull = false;
            }
            Scores[2] = new Score(PlayerPrefs.GetFloat("3HS"), fullPull);
        }
        else
        {
            Scores[2] = new Score(0,false);
        }

        if (PlayerPrefs.HasKey("4HS"))
        {
            bool fullPull;
            if (PlayerPrefs.GetInt("4FP") == 1)
            {
                fullPull = true;
            }
            else
            {
                fullPull = false;
            }
            Scores[3] = new Score(PlayerPrefs.GetFloat("4HS"), fullPull);
        }
        else
        {
            Scores[3] = new Score(0,false);
        }

        if (PlayerPrefs.HasKey("5HS"))
        {
            bool fullPull;
            if (PlayerPrefs.GetInt("5FP") == 1)
            {
                fullPull = true;
            }
            else
            {
                fullPull = false;
            }
            Scores[4] = new Score(PlayerPrefs.GetFloat("5HS"), fullPull);
        }
        else
        {
            Scores[4] = new Score(0,false);
        }

    }

    /// <summary>
    /// Reads every entry's score, so all five entries must be non-null, as LoadScore leaves them.
    /// </summary>
    public void SaveScore()
    {
        for (int i = 0; i < 5; i++)
        {
            string slot = (i + 1).ToString();
            // Entries with a score of exactly 0 are skipped, so their stored keys keep their
            // earlier values.
            if (Scores[i].score != 0)
            {
                PlayerPrefs.SetFloat(slot + "HS", Scores[i].score);
                if (Scores[i].fullPull)
                {
                    PlayerPrefs.SetInt(slot + "FP", 1);
                }
                else
                {
                    PlayerPrefs.SetInt(slot + "FP", 0);
                }
            }
        }
    }
}
