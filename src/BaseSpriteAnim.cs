using System.Collections;
using UnityEngine;

/// <summary>
/// Menu icon animation. After StartDelay seconds the icon moves for one second, then rests at the
/// centre for CenterPaused seconds, and again. Type 3 (the play button) pulses its scale, type 4
/// swings its rotation; different delays and pauses keep the icons out of step.
/// </summary>
public class BaseSpriteAnim : Sprite
{
	private int Type;
	private float CenterPaused = 1f;
	private float MoveStart;

	public void init(Hashtable Para){
		Type = (int)Para["Type"];
		float StartDelay = 0f;
		if(Para.Contains("StartDelay")){
			StartDelay = (float)Para["StartDelay"];
		}
		if(Para.Contains("CenterPaused")){
			CenterPaused = (float)Para["CenterPaused"];
		}
		MoveStart = Time.time + StartDelay;
		onEnterFrame("UpdateAnim", null);
	}

	public void UpdateAnim(){
		float t = Time.time - MoveStart;
		if(t < 0){
			return;
		}
		float wave = t < 1f ? Mathf.Sin(t * 2f * (float)System.Math.PI) : 0f;
		if(Type == 3){
			scale = 1f + 0.1f * wave;
		}else{
			rotation = 15f * wave;
		}
		if(t >= 1f){
			MoveStart = Time.time + CenterPaused;
		}
	}
}
