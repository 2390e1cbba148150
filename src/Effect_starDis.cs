/*
 * One spark that shrinks, spins and drifts along one axis until its scale falls below 0.01, then
 * destroys itself. The hashtable given to init sets its sprite (Type indexes Bg), its chance to
 * appear and its drift. Missing optional keys keep their defaults.
 */
using UnityEngine;
using System;
using System.Collections;

public class Effect_starDis : Sprite
{
	private float pos_tmp;
	private float Rot_add = 12;
	private float Rot;
	private float Scale = 1;
	private float Scale_add = 0.04f;
	private float pos_add = -0.04f;
	
	private int power_direct = 1;
	
	public GameObject[] Bg;
	
	private GameObject BG;

	public Effect_starDis()
	{
	}
	
	public void init(Hashtable Para)
	{
		int type = (int)Para ["Type"];
		int ShowPer = 5;
		
		if (Para.ContainsKey("ShowPer")) {
			ShowPer = (int)Para["ShowPer"];
		}
		
		// power_add is read only together with power_direct, so a caller that passes one must pass
		// both. The default drift is -0.04.
		if (Para.ContainsKey ("power_direct")) {
			power_direct = (int)Para ["power_direct"];
			pos_add = (float)Para ["power_add"];
		}
		
		float Begin_scale = 0.25f;
		
		if (Para.ContainsKey ("Scale_begin")) {
			Begin_scale = (float)Para ["Scale_begin"];
		}
		
		float Scale_Cha = 0.16f;
		
		if (Para.ContainsKey ("Scale_Cha")) {
			Scale_Cha = (float)Para ["Scale_Cha"];
		}
		
		
		// With the default 0.25, the start scale falls between 0.125 and 0.375. Scale_add below
		// falls between 0.02 and 0.18.
		Scale = Begin_scale  + UnityEngine.Random.Range (-Begin_scale / 2, Begin_scale / 2);
		
		BG = (GameObject)UnityEngine.Object.Instantiate (Bg [type]);
		BG.transform.parent = transform;
		BG.transform.position = new Vector3 (transform.position.x, transform.position.y,0);
		BG.renderer.sortingLayerName = "Effect";
		Scale_add = 0.02f + UnityEngine.Random.Range (0, Scale_Cha);
		// This widens the drift by up to half its size while keeping its sign; -0.04 becomes
		// somewhere between -0.06 and -0.04.
		if (pos_add > 0) {
						pos_add = pos_add + UnityEngine.Random.Range (0, pos_add / 2);
				} else {
						pos_add = pos_add + UnityEngine.Random.Range (pos_add / 2, 0);
				}
		Rot_add = 8 + UnityEngine.Random.Range (1f, 6f);
		
		transform.localScale = new Vector3(Scale, Scale, Scale);
		
		// The integer Range returns 0 to 9. ShowPer 0 shows the spark 9 times in 10, and the
		// default 5 shows it 4 times in 10.
		if(UnityEngine.Random.Range(0,10) > ShowPer) {
			
			float radius = 0.3f;
			// Sin of 0..π lies in 0..1, so the start offset is 0 to 0.3, only up and to the right.
			float random_x = transform.position.x + radius * Mathf.Sin (UnityEngine.Random.Range (0f, 1f) * (float)Math.PI);
			float random_y = transform.position.y + radius * Mathf.Sin (UnityEngine.Random.Range (0f, 1f) * (float)Math.PI);
			
			if(power_direct == 1)
			{
				pos_tmp = random_y;
			}
			else
			{
				pos_tmp = random_x;
			}

			transform.position = new Vector3(random_x, random_y, 0);
			
			onEnterFrame("UpdateEffectBegin", null);
		}
		else {
			
			Dispose();
		}
		
		
	}
	
	public void UpdateEffectBegin(){
		
		// A scale of 0.25 with Scale_add 0.1 gives 0.15, then 0.05, then -0.05, and the spark is
		// disposed on that third call.
		pos_tmp = pos_tmp + pos_add;
		Scale = Scale-Scale_add;

		if(power_direct == 1)
		{
			transform.position = new Vector3(transform.position.x, pos_tmp, 0);
		}
		else
		{
			transform.position = new Vector3(pos_tmp, transform.position.y, 0);
		}
		Rot = Rot+Rot_add;
		transform.eulerAngles = new Vector3(0, 0, Rot);
		

		transform.localScale = new Vector3(Scale, Scale, Scale);	
		if(Scale < 0.01f)
		{
			RemoveEnterFrame();
			Dispose();
		}

	}
	
	public void Dispose(){
		base.Dispose ();
		Destroy (gameObject);
	}
	
}
