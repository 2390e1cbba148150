/*
 * Moves a TrailLine_style object along a randomly bent curve from one point to another. The setup
 * matches FlyScore_style. The trail object is created unparented, so it outlives this mover. It
 * removes itself half a second after ReadyToDispose.
 */
using UnityEngine;
using System;
using System.Collections;

public class TrailLine1 : Sprite
{

	public IntervalTimer TimerLink;
	public TrailLine_style TrailLine_Link;

	private IntervalTimer moving2;
	
	private Spline spX;
	private Spline spY;
	
	private TrailLine_style TrailLineObj;
	private float old_x;
	private float old_y;
	
	private int tmpNum;

	
	private float MaxScale = 0.8f;
	
	public TrailLine1(){

	}
	
	public void init(Vector3 b_pos,Vector3 e_pos){
		TrailLineObj = (TrailLine_style)UnityEngine.Object.Instantiate (TrailLine_Link);

		TrailLineObj.init ();
		old_x = b_pos.x;
		old_y = b_pos.y;
		Vector3 p1=b_pos;
		Vector3 p2=e_pos;
		
		float force=1;
		
		float speedDefault = 4.0f;
		float randomRangeTime = 2.0f;
		float delay = 0;
		// The factor ranges from 0.55 to 1.55, so the curve can bend to either side of the
		// straight line, unlike the narrower FlyScore_style range.
		float baseX = 1.05f;
		float baseY = 1.04f;
		float randomBaseX = 0.5f;
		float randomBaseY = 0.5f;
		
		bool changeSize = false;
		bool changeAplha = false;
		bool changeRotaion = false;
		float angle = UnityEngine.Random.Range(0, randomRangeTime);
		
		
		float distance = Mathf.Sqrt((p2.x - p1.x)*(p2.x - p1.x) + (p2.y - p1.y)*(p2.y - p1.y));
		
		// force is fixed at 1, so the run lasts 0.4 to 1 second; any distance of 4 or more gives
		// 1.
		float time = force*distance / speedDefault;

		if(time < 0.4f) time = 0.4f;
		else if(time > force) time = force;
		
		
		
		float start_x =  CoordinateSystem.UnityXToFlashX(p1.x*100);
		float start_y =  CoordinateSystem.UnityYToFlashY(p1.y*100);
		float end_x =  CoordinateSystem.UnityXToFlashX(p2.x*100);
		float end_y =  CoordinateSystem.UnityYToFlashY(p2.y*100);
		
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
		if (moving2 == null)
		{
			
			moving2 = (IntervalTimer)UnityEngine.Object.Instantiate(TimerLink);
			moving2.transform.parent = this.transform;
			moving2.name = "Timer_" + IntervalTimer.ID;
			moving2.ClearInterval();	
		}
		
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
		TrailLineObj.transform.position = new Vector3 (newU_x, newU_y, 0);

		// ChangePos sets the same position that was just assigned.
		TrailLineObj.ChangePos (newU_x, newU_y);
		tmpNum++;
		// The head angle is updated on every second call, from the motion since the last sample.
		// Starting from b_pos, a move of (0.1, 0.1) gives 45 degrees.
		if(tmpNum == 2)
		{
			tmpNum = 0;
			TrailLineObj.SetHeadEulerAngles(Mathf.Atan2 ((newU_y-old_y),(newU_x-old_x))*Mathf.Rad2Deg);

			old_x = newU_x;
			old_y = newU_y;
		}
		
	}	
	
	public void OnMoveFontComplete(Hashtable Para){
		
		moving2.ClearInterval();
		
		float endX=(float)Para["endX"];
		float endY=(float)Para["endY"];
		TrailLineObj.transform.position = new Vector3(CoordinateSystem.FlashXToUnityX(endX)/100f, CoordinateSystem.FlashYToUnityY(endY)/100f, 0);
		// The trail is detached before this object is destroyed, so its half-second fade-out still
		// runs afterwards.
		TrailLineObj.ReadyToDispose();
		moving2.Dispose();
		// Clearing the reference means a later init would build a new timer.
		moving2 = null;
		Dispose();
	}
	
	public void Dispose()
	{
		TrailLineObj = null;
		base.Dispose ();
		Destroy (gameObject);
	}
	
}
