/*
 * Score effect for a new "Score": Change shows the score on the target, then pulses the target's
 * scale from 1 up to 1.5 and back down over two phases of 0.3 seconds each. The pulse runs through
 * Sprite's enter-frame loop, which calls UpdateTween about every 0.01 seconds.
 */
using UnityEngine;
using System.Collections;

public class SaleTweenNum : NumEffect {

    private float SaledoTime = 0.3f;
    private float SaleCurTime;
    private bool DoBack;

    public SaleTweenNum() {
        Name = "SaleTweenNum";
        DalayTime = 0.01f;
    }

    public void reInit() {
        base.reInit();
    }

    public void init( GameScoreScript Target, int tScore, Hashtable Value ) {
        base.init( Target, tScore, Value );
    }

    public void Change( Hashtable Value ) {
        // Value must hold a boxed int under "Score"; the unboxing cast throws otherwise.
        score = (int)Value[ "Score" ];
        ShowScore();


        // Stopping the loop and resetting the phase state first lets a score that arrives
        // mid-pulse restart the pulse from scale 1.
        RemoveEnterFrame();
        DoBack = false;
        SaleCurTime = 0;
        onEnterFrame( "UpdateTween", null );
    }

    public void UpdateTween() {

        // A SaleCurTime of 0 marks a phase that has not started, so the first tick of each phase
        // stamps its start time.
        if( SaleCurTime == 0 ){
            SaleCurTime  = Time.time;
        }

        float DoTime = Time.time - SaleCurTime;
        if( DoTime < SaledoTime ){  
            float v  = Time.time - SaleCurTime;
            float s = 1f;
            if( !DoBack ){
                // For example, at v = 0.15 in the grow phase, s = 1 + Lerp(0, 0.5, 0.5) = 1.25.
                s = 1f + linear( 0f, 0.5f, v/SaledoTime );
            }else{
                s =  1f + linear( 0.5f , 0f, v/SaledoTime );
            }
            Target.transform.localScale = new Vector3( s, s, s); 
        }else{
            if( !DoBack ){
                SaleCurTime = 0;
                DoBack = true;
            }else{

                // The last in-phase tick can leave the scale slightly above 1, so it is set back
                // to exactly 1 before the loop stops.
                Target.transform.localScale = new Vector3( 1f, 1f, 1f);
                RemoveEnterFrame();
            }

        }
    }

    float linear( float start, float end, float value ) {
        return Mathf.Lerp( start, end,  value ) ;
    }

}
