/*
 * Pops a score number into view, lets it rise with a slowing drift and a short flicker, then
 * shrinks it away and destroys it. iTween's completion calls chain the steps: ScoreShow starts
 * updateFrame, and the final shrink calls Dispose.
 */
using UnityEngine;
using System;

public class PopScore_style : Sprite
{
	public GameScoreScript Txt;
	
	private int frame;
	private float y;
	
	
	private float yJian = 0.015f;
	private float Jian_add = 0.0004f;
	
	public PopScore_style(){
		
	}
	
	public void init(int score){
		Txt.init();
		Txt.setNumber(score);
		
		y = transform.position.y;
		DalayTime = 0.05f;
		iTween.ScaleFrom (gameObject, iTween.Hash ("scale", new Vector3(0f, 0f, 0f), "easeType","easeOutBack", "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "ScoreShow"));
	}
	
	public void ScoreShow() {
		onEnterFrame ("updateFrame", null);
	}

	public void updateFrame()
	{
		// The rise shrinks by 0.0004 each frame, from 0.0146 to 0.0102, adding up to about 0.149
		// over the 12 frames.
		yJian -= Jian_add;
		y += yJian;
		
		transform.position = new Vector3(transform.position.x,y,0);
		frame ++;
		// Frames 9 to 11 jitter the scale between 0.9 and 1.05 and the alpha between 0.9 and 1.0.
		if(frame > 8 && frame < 12) {
			float addScale = 0.95f + UnityEngine.Random.Range(-0.05f,0.1f);
			alpha =  0.95f + UnityEngine.Random.Range(-0.05f,0.05f);
			transform.localScale = new Vector3(addScale,addScale,addScale);
		}
		else if(frame == 12) {
			
			RemoveEnterFrame();
			iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3(0f, 0f, 0f), "easeType","easeInBack", "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "Dispose"));
		}
	}
	
	public void Dispose(){
		base.Dispose ();
		Destroy (gameObject);
	}
	
}
