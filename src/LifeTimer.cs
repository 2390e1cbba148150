/*
 * Animated life bar: each frame the bar's x scale closes 15% of the gap to lives / 30, and a fire
 * effect follows the bar's end.
 */
using UnityEngine;

public class LifeTimer : Sprite
{
	public GameObject lifeTiao;
	public GameObject TimeFire_link;
	private GameObject TimeFireObj;
	
	private int t_life;
	private int c_life = 0;
	public LifeTimer ()
	{
		// The bar starts out counted as full at 30 lives.
		c_life = 30;
	}
	
	public void init(){
		TimeFireObj =(GameObject)Instantiate(TimeFire_link);
		TimeFireObj.transform.parent = this.transform;
		TimeFireObj.renderer.sortingLayerName = "Effect";
		TimeFireObj.transform.position = new Vector3 (lifeTiao.transform.position.x+2.1f,lifeTiao.transform.position.y,0);
	}
	
	public void TweenToPoint(int lifes){
		t_life = lifes;
		// A new per-frame tween starts only when the target differs from the last settled value.
		// Any running tween is removed first so two never run together.
		if(t_life!=c_life){
			RemoveEnterFrame();
			onEnterFrame("updateBar",null);
		}
	}
	
	private void updateBar(){
		float target = t_life / 30f;
		float changeNum = target- lifeTiao.transform.localScale.x;
		// Going from scale 1 to a target of 0.5 gives 0.925 after one frame, then 0.86125 after
		// the next.
		lifeTiao.transform.localScale = new Vector3(lifeTiao.transform.localScale.x + changeNum * 0.15f,1,1);
		if(TimeFireObj!=null){
			TimeFireObj.transform.position = new Vector3(lifeTiao.transform.position.x+2.1f * lifeTiao.transform.localScale.x, transform.position.y,0);
		}
		int intScale = Mathf.FloorToInt(lifeTiao.transform.localScale.x * 300);
		// The frame loop stops, and c_life is updated, only once the scale falls below 1/300, that
		// is when it floors to 0 at 300 times.
		if(intScale == 0){
			c_life = t_life;
			RemoveEnterFrame();
		}
	}
	
	public void Remove(){

        // The fire is destroyed and cleared before the bar shrinks, so updateBar skips moving it.
        Destroy(TimeFireObj.gameObject);
		TimeFireObj =null;
		TweenToPoint(0);
	}
}
