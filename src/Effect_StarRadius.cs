/*
 * Draws a ring of small stars that spirals inward while fading, then fades out a centre star and
 * destroys itself. init hands UpdateEffectBegin to onEnterFrame. Each call shrinks the radius,
 * turns the ring and repositions the stars it keeps in NameTable. Once the radius nearly reaches
 * zero, UpdateEffectEnd takes over.
 */
using UnityEngine;
using System;
using System.Collections;

public class Effect_StarRadius : Sprite
{
	private float radius = 1.8f;
	private float step = 0.03f;
	private float angle;
	
	public Star_Small StarObj;
	   
	private Hashtable NameTable;
	
	private Star_Small center;
	
	public Effect_StarRadius()
	{
		
	}
	
	public void init()
	{
		DalayTime = 0.03f;
		NameTable = new Hashtable();

		onEnterFrame("UpdateEffectBegin", null);

		
	}
	
	
	public void UpdateEffectBegin()
	{
		step +=0.006f;
		// The step grows by 0.006 per call, so the ring shrinks faster as it closes. After 18
		// calls the radius is about 0.234, and radius minus step drops to 0.1 or below.
		radius -=  step;
		angle += (float)Math.PI/10;
		// This switches to the end phase, but the rest of the current call still runs.
		if (radius - step <= 0.1f) {
			RemoveEnterFrame ();
			onEnterFrame ("UpdateEffectEnd", null);
		}
		int tmpnum = 0;
		
		for(float i = angle;i < (angle + (float)Math.PI*2);i += (float)Math.PI/8)
		{
			tmpnum ++;
			float x = radius*Mathf.Sin(i);
			float y = radius*Mathf.Cos(i);


			// A star is created on its first pass and only positioned from the next call on. The
			// sin value goes to y and the cos value to x.
			if(NameTable.Contains("obj_"+tmpnum))
			{
				Star_Small preObj = (Star_Small)NameTable["obj_"+tmpnum];
				preObj.renderer.sortingLayerName = "Effect";
				preObj.transform.localPosition = new Vector3(y,x,0);
				preObj.alpha = radius/2.5f;
				preObj.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
			}
			else
			{
				Star_Small preObj = (Star_Small)UnityEngine.Object.Instantiate (StarObj);
				preObj.renderer.sortingLayerName = "Effect";
				preObj.transform.parent = transform;
				preObj.name = "obj_"+tmpnum;
				NameTable.Add(preObj.name, preObj);
			}

			if(center == null)
			{
				center = (Star_Small)UnityEngine.Object.Instantiate (StarObj);
				center.renderer.sortingLayerName = "Effect";
				center.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
				center.transform.parent = transform;
				center.transform.position = new Vector3(transform.position.x, transform.position.y,0);
				center.alpha = 0.05f;
			}else{
				// This stays negative while the radius is above 0.6. At a radius of 0.234 it is
				// about 0.37, so UpdateEffectEnd needs four 0.1 steps to fall below 0.01.
				center.alpha = 0.6f - radius;
			}
			
			

		}
	}
	
    public void UpdateEffectEnd()
	{
		center.alpha -= 0.1f;
		if(center.alpha < 0.01f)
		{
			RemoveEnterFrame();
			Dispose();
		}
	}
	
	public void Dispose()
	{
		NameTable = null;
		base.Dispose ();
		Destroy (gameObject);
	}
}
