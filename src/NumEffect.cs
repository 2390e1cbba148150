/*
 * Base score effect that keeps a GameScoreScript target and a score; ShowScore pushes the stored
 * score to the target through setNumber.
 */
using UnityEngine;
using System.Collections;

public class NumEffect : Sprite {
    public string Name = "NumEffect";
    protected GameScoreScript Target;
    protected int score;

    public void reInit() {
        score = 0;
    }

    /// <summary>
    /// Value is not read here.
    /// </summary>
    public void init(GameScoreScript Target, int score,Hashtable Value) {
        this.Target = Target;
        this.score = score;
    }

    public void Change( Hashtable Value ) {

    }

    public void reInit( int initScore ) {
        
    }

    public void ShowScore() {
        Target.setNumber(score);
    }

}
