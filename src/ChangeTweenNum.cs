/*
 * Counts a displayed score up toward a target over frames: init records the starting target and
 * the callback names, Change raises the target and starts the per-frame UpdateTween, and reInit
 * cancels the tween and jumps straight to a value. Each tick adds add to score; once score reaches
 * the target, UpdateTween clamps it, stops and sends Callback, and otherwise it sends
 * updateCallback, both through SendMessage to CallbackTarget.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Score change effect: adds "Score" to the number shown, counting up by "add" each tick after
/// "delay" seconds. Each step sends updateCallback, the end sends Callback, both to CallbackTarget.
/// </summary>
public class ChangeTweenNum : NumEffect {

    private string Callback;
    private string updateCallback;
    private GameObject CallbackTarget;
    private int targetScore;
    private int add = 1;
    private float startTime;

    public ChangeTweenNum() {
        Name = "ChangeTweenNum";
    }

    public void init( GameScoreScript Target, int tScore, Hashtable Value ) {
        base.init( Target, tScore, Value );
        targetScore = tScore;
        Callback = (string)Value[ "Callback" ];
        updateCallback = (string)Value[ "updateCallback" ];
        CallbackTarget = (GameObject)Value[ "CallbackTarget" ];
    }

    public void Change( Hashtable Value ) {
        // Targets accumulate, so a Change made during a running tween extends it: from score 10
        // with Score 5 and add 2, the ticks show 12 and 14, then 16 is clamped to 15.
        targetScore += (int)Value[ "Score" ];
        add = (int)Value[ "add" ];
        startTime = Time.time;
        if( Value.Contains( "delay" ) ){
            startTime += (float)Value[ "delay" ];
        }
        onEnterFrame( "UpdateTween", null );
    }

    public void reInit( int initScore ) {
        RemoveEnterFrame();
        score = initScore;
        targetScore = initScore;
        ShowScore();
    }

    public void UpdateTween() {
        if( Time.time < startTime ){
            return;
        }
        score += add;
        if( score >= targetScore ){
            score = targetScore;
            ShowScore();
            RemoveEnterFrame();
            SendCallback( Callback );
        }else{
            ShowScore();
            SendCallback( updateCallback );
        }
    }

    private void SendCallback( string handle ) {
        if( handle != null && CallbackTarget != null ){
            CallbackTarget.SendMessage( handle );
        }
    }
}
