/*
 * Plays a line-shaped blast. init creates a timer and a background sprite as children. The timer
 * then calls OnMoveFonting by name with a growing Percent, and each call stretches and fades the
 * background and throws out one Effect_starDis spark. When the timer calls OnMoveFontComplete, the
 * whole object is disposed.
 */
using UnityEngine;
using System;
using System.Collections;

public class Effect_RowBomb : Sprite
{
	private float MaxScaleX = 2f;
	private float MaxScaleY = 1.2f;
	private float InitScaleX = 0.5f;
	private float InitScaleY = 1f;
	private float rowBom_width = 500;

	public Effect_starDis StarDis_link;
	public IntervalTimer TimerLink;
	public Sprite RowBomb_BG_link;

	private IntervalTimer moving2;
	private Sprite RowBomb_BG_Obj;

	private int Bomb_direct = 1;

	public Effect_RowBomb()
	{
	}

	public void init(int Direct)
	{
		// A value of 2 turns the background 90 degrees. Only 1 selects the horizontal spark layout
		// in OnMoveFonting and CreateDisStar.
		Bomb_direct = Direct;

		moving2 = (IntervalTimer)UnityEngine.Object.Instantiate(TimerLink);
		moving2.transform.parent = this.transform;
		moving2.name = "Timer_" + IntervalTimer.ID;
		moving2.ClearInterval();	
		moving2.Ease = 1;
		
		Hashtable para = new Hashtable();

		
		RowBomb_BG_Obj = (Sprite)Instantiate(RowBomb_BG_link);
		RowBomb_BG_Obj.transform.parent = transform;
		RowBomb_BG_Obj.transform.position = new Vector3 (transform.position.x, transform.position.y, 0);

		if (Bomb_direct == 2)
			RowBomb_BG_Obj.transform.eulerAngles = new Vector3 (0, 0, 90);
		

		
		// The callbacks are found by their string names on this gameObject, so renaming either
		// method breaks the effect. The 0.4 is the run length and 0 is the delay.
		moving2.StartIntervalLoopInTimer("OnMoveFonting",
		                                para,
		                                this.gameObject,
		                                "OnMoveFontComplete",
		                                null,
		                                0.4f, 
		                                0);
	}

	public void OnMoveFonting(Hashtable Para){
		
		float time = (float)Para ["Percent"];

		// Fades only over the last 40%: at Percent 0.8 alpha is (1-0.8)/0.4, 0.5, and it
		// reaches 0 at 1.
		if(time>0.6f)
		RowBomb_BG_Obj.alpha = (1-time)/(0.4f);

		time = easeOutBack (0,1,time);
		float up = 0;
		float right = 0;
		float pow_add=0;

		// For direction 1, the wide offset (up to ±3 times eased progress) goes to x and the
		// narrow one to y. The sign of the wide offset sets pow_add, so the spark keeps drifting
		// away from the centre.
		if (Bomb_direct == 1) {
			up = UnityEngine.Random.Range (-3 * time, 3 * time);
			right = UnityEngine.Random.Range (-0.25f, 0.05f);
			if(up <=0){
				pow_add = -0.06f;
			}else{
				pow_add = 0.06f;
			}
		}
		else {
			up = UnityEngine.Random.Range (-0.25f, 0.05f);
			right = UnityEngine.Random.Range (-3 * time, 3 * time);
			if(right <=0){
				pow_add = -0.06f;
			}else{
				pow_add = 0.06f;
			}
		}
		CreateDisStar (transform.position.x + up, transform.position.y + right, pow_add);


		// This blends linearly from the Init scale to the Max scale. Eased progress 1 gives X 2
		// and Y 1.2, and the easing overshoot pushes X to about 2.06.
		float PreScaleX = InitScaleX - time * (InitScaleX - MaxScaleX);
		float PreScaleY = InitScaleY - time * (InitScaleY - MaxScaleY);

		RowBomb_BG_Obj.transform.localScale = new Vector3 (PreScaleX, PreScaleY, 0);
	}

	/// <summary>
	/// With s = 1, value 0 maps to 0, 0.5 to 1, 0.75 to about 1.031, and 1 back to 1.
	/// </summary>
	private float easeOutBack(float start, float end, float value){
		float s = 1.0F;
		end -= start;
		value--;
		return end * ( value * value * ( ( s + 1 ) * value + s ) + 1 ) + start;
	}

	public void OnMoveFontComplete(Hashtable Para){
		Dispose ();
	}


	public void CreateDisStar(float tmp_x,float tmp_y,float pow_add){
		
		Effect_starDis obj = (Effect_starDis)UnityEngine.Object.Instantiate (StarDis_link);
		obj.transform.position = new Vector3 (tmp_x, tmp_y, 0);
		
		Hashtable has_obj = new Hashtable ();
		has_obj.Add ("Type", 1);
		has_obj.Add ("ShowPer", 0);
		if (Bomb_direct == 1)
		{
			// A horizontal blast sends the spark along x, and a vertical blast sends it along y.
			has_obj.Add ("power_direct", 2);
		}
		else
		{
			has_obj.Add ("power_direct", 1);
		}
		has_obj.Add ("power_add", pow_add);
		
		obj.init (has_obj);
	}




	
	public void Dispose()
	{
		
		// The background is destroyed explicitly before this object is; the timer, as a child,
		// goes with gameObject.
		Destroy (RowBomb_BG_Obj.gameObject);
		base.Dispose ();
		Destroy (gameObject);
	}
	
}
