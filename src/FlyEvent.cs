/*
 * Carries the score value of a single fly-score event.
 */
using UnityEngine;

public class FlyEvent
{
    public int Score;
    public FlyEvent(int score)
    {
        Score = score;
    }
}
