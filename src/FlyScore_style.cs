/*
 * Flies a score number along a curved path from one point to another, then reports its arrival.
 * init picks a flight time from the distance and builds one Spline per axis in converted
 * coordinates. It then starts a timer that drives OnMoveFonting by name. OnMoveFontComplete snaps
 * to the end, removes the timer, dispatches FLY_SCORE_END with the score and destroys the object.
 */
using UnityEngine;
using System;
using System.Collections;

public class FlyScore_style : Sprite
{
	public IntervalTimer TimerLink;
	public GameScoreScript Txt;
	
	private IntervalTimer moving2;
	
	
	private Spline spX;
	private Spline spY;
	
	private int Score;
	
	private float MaxScale = 0.8f;
	
	public FlyScore_style(){
		
	}
	
	public void init(int score, Vector3 b_pos, Vector3 e_pos,Hashtable Para2){
		Score = score;
		Txt.init();
		Txt.setNumber(score);
		Vector3 p1=b_pos;
		Vector3 p2=e_pos;
		
		float force=1;
		
		// maxTime sets both the speed factor and the upper limit on the flight time; it defaults
		// to 1.
		if (Para2.ContainsKey ("maxTime")) {
			force = (float)Para2 ["maxTime"];
		}
			
		float speedDefault = 4.0f;
		float randomRangeTime = 2.0f;
		float delay = 0;
		
		if (Para2.ContainsKey ("delay")) {
			delay = (float)Para2 ["delay"];
		}
		
		float baseX = 1.02f;
		float baseY = 1.04f;
		float randomBaseX = 0.2f;
		float randomBaseY = 0.2f;
		
		bool changeSize = false;
		bool changeAplha = false;
		bool changeRotaion = false;
		float angle = UnityEngine.Random.Range(0, randomRangeTime);
		
		
		float distance = Mathf.Sqrt((p2.x - p1.x)*(p2.x - p1.x) + (p2.y - p1.y)*(p2.y - p1.y));
		
		// With force 1, a distance of 2 gives 0.5 seconds and a distance of 8 gives 2, which is
		// clamped to 1. Anything below 0.4 is raised to 0.4, even when force is smaller.
		float time = force*distance / speedDefault;
		
		if(time < 0.4f) time = 0.4f;
		else if(time > force) time = force;
		
		
		
		// Positions are scaled by 100 before CoordinateSystem converts them. OnMoveFonting divides
		// by 100 after the reverse conversion.
		float start_x =  CoordinateSystem.UnityXToFlashX(p1.x*100);
		float start_y =  CoordinateSystem.UnityYToFlashY(p1.y*100);
		float end_x =  CoordinateSystem.UnityXToFlashX(p2.x*100);
		float end_y =  CoordinateSystem.UnityYToFlashY(p2.y*100);
		
		// The middle spline value lies past the start, away from the end, whenever the factor is
		// over 1; the factor ranges from 0.82 to 1.22 for X. For example, start 0, end 100 and
		// factor 1.1 give -10.
		float control_x = (start_x - end_x) * (baseX + UnityEngine.Random.Range(-randomBaseX,randomBaseX)) + end_x;
		float control_y = (start_y - end_y) * (baseY + UnityEngine.Random.Range(-randomBaseY,randomBaseY)) + end_y;
		
		spX = new Spline(start_x,control_x,end_x);
		spY = new Spline(start_y,control_y,end_y);
		
		Hashtable Para = new Hashtable();
		Para.Add ("endX", end_x);
		Para.Add ("endY", end_y);
		Para.Add ("angle", angle);
		Para.Add ("c_size", changeSize);
		Para.Add ("c_alpha", changeAplha);
		Para.Add ("c_rotation", changeRotaion);
		// The timer is made only once, so calling init again reuses it.
		if (moving2 == null)
		{
			
			moving2 = (IntervalTimer)UnityEngine.Object.Instantiate(TimerLink);
			moving2.transform.parent = this.transform;
			moving2.name = "Timer_" + IntervalTimer.ID;
			moving2.ClearInterval();	
		}
		transform.position = new Vector3 (b_pos.x, b_pos.y, 0);
		
		moving2.StartIntervalLoopInTimer("OnMoveFonting",Para, this.gameObject,"OnMoveFontComplete",null,time, delay);
	}
	
	public void OnMoveFonting(Hashtable Para){
		
		float time = (float)Para ["Percent"];
		float angle = (float)Para ["angle"];
		bool changeSize = (bool)Para ["c_size"];
		bool changeAplha = (bool)Para ["c_alpha"];
		bool changeRotaion = (bool)Para ["c_rotation"];
		
		float newX = spX.getPoint(time);
		float newY = spY.getPoint(time);
		float newU_x = CoordinateSystem.FlashXToUnityX (newX) / 100f;
		float newU_y = CoordinateSystem.FlashYToUnityY (newY) / 100f;
		
		transform.position = new Vector3 (newU_x, newU_y, 0);
		
		if(changeSize) {
			// Scale goes from 1 at the start to MaxScale 0.8 at the end.
			float _s = 1 - time * (1-MaxScale);
			transform.localScale = new Vector3 (_s, _s, _s);
			
			if(changeAplha) this.alpha = _s;
		}
		
		if(changeRotaion){
			// angle lies between 0 and 2, so the final turn ranges from 90 to -270 degrees.
			float rotation = 90 * (1 - 2*angle) * time;
			this.transform.eulerAngles = new Vector3(0,0,rotation);
		}
		
	}
	
	public void OnMoveFontComplete(Hashtable Para){
		
		moving2.ClearInterval();
		
		float endX=(float)Para["endX"];
		float endY=(float)Para["endY"];
		// The end position is set directly rather than taken from the last Percent. The scale is
		// set to MaxScale whatever the c_size flag says.
		transform.position = new Vector3(CoordinateSystem.FlashXToUnityX(endX)/100f, CoordinateSystem.FlashYToUnityY(endY)/100f, 0);
		transform.localScale = new Vector3 (MaxScale, MaxScale, MaxScale);
		
		moving2.Dispose();
		
		// The event is sent before Dispose, while the object still exists.
		dispatch(GameEvent.FLY_SCORE_END, new FlyEvent(Score));

		Dispose();
	}
	
	public void Dispose()
	{
		base.Dispose ();
		Destroy (gameObject);
	}
	
}
