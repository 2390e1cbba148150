/*
 * Test harness for visual effects. OnGUI buttons spawn an explosion, a star burst, a row or column
 * bomb effect, and a star that flies along a curve. The flight converts its start and end points
 * with CoordinateSystem, builds two splines through a random control point, and hands
 * OnMoveFonting and OnMoveFontComplete by name, with this game object, to an IntervalTimer. The
 * empty_obj, spX, spY and moving2 fields are shared by those methods and cleared when the flight
 * ends.
 */
using UnityEngine;
using System.Collections;

public class Main : MonoBehaviour {
	public IntervalTimer TimerLink;
	public GameObject Exp1_bouns;
	public Effect_StarRadius StarRadius_link;
	public Effect_starDis StarDis_link;
	private Sprite empty_obj;
	public Sprite empty_link;
	
	/// <summary>
	/// Final scale of the flying star; it shrinks linearly from 1 to this value.
	/// </summary>
	private float MaxScale = 0.8f;
	private Spline spX;
	private Spline spY;
	private IntervalTimer moving2;
	public Effect_RowBomb RowBomb_link;

	void OnGUI(){
		//测试显示爆炸效果
		Rect push_but1 = new Rect(0.1f*Screen.width,0.05f*Screen.height,0.8f*Screen.width,0.1f*Screen.height);
		if(GUI.Button(push_but1,"Test Exp1")){
			ShowExplision1Effect(new Vector3(0.0F,0.0F,0.0F));
		}
		
		//测试 开始的动画
		Rect push_but2 = new Rect(0.1f*Screen.width,0.175f*Screen.height,0.8f*Screen.width,0.1f*Screen.height);
		if(GUI.Button(push_but2,"Start_Radio")){
			ShowStarRadius(new Vector3(0.0F,0.0F,0.0F));
		}
		
		Rect push_but3 = new Rect(0.1f*Screen.width,0.3f*Screen.height,0.8f*Screen.width,0.1f*Screen.height);
		if(GUI.Button(push_but3,"Star_line")){
			MoveSprittToDispose();
		}
		
		Rect push_but4 = new Rect(0.1f*Screen.width,0.42f*Screen.height,0.8f*Screen.width,0.1f*Screen.height);
		if(GUI.Button(push_but4,"RowBombExp")){
			ShowRowExp(1);
		}
		
		Rect push_but5 = new Rect(0.1f*Screen.width,0.54f*Screen.height,0.8f*Screen.width,0.1f*Screen.height);
		if(GUI.Button(push_but5,"ColBombExp")){
			ShowRowExp(2);
		}
	}
	
	public void ShowExplision1Effect(Vector3 postion){
		GameObject tmp_effect = (GameObject)Instantiate(Exp1_bouns, new Vector3(postion.x,postion.y,postion.z), Quaternion.identity);
		tmp_effect.transform.parent = transform;
		// Draws the effect in the Effect sorting layer.
		tmp_effect.renderer.sortingLayerName = "Effect";
	}  
	
	public void ShowStarRadius(Vector3 postion){
		Effect_StarRadius StarObj = (Effect_StarRadius)Instantiate(StarRadius_link, new Vector3(postion.x,postion.y,postion.z), Quaternion.identity);
		StarObj.transform.parent = transform;
		StarObj.renderer.sortingLayerName = "Effect";
		StarObj.init();
	}
	
	public void MoveSprittToDispose(){
		// Only one flight runs at a time; OnMoveFontComplete clears empty_obj to allow the next.
		if(empty_obj != null) return;
		
		//创建这个星星
		empty_obj = (Sprite)Instantiate(empty_link);
		empty_obj.transform.parent = transform;

		//测试用数据
		Vector3 StarPos = new Vector3(-1.0f,-2.0f,0.0f);
		Vector3 TargetPos = new Vector3(1.0f,2.0f,0.0f);
		float M_movespeed = 1f;
		float M_movespeedGap = 4f;
		float M_start_r = 2f;
		float M_interval = 0.0f;
		float X_Per = 1.08f;
		float Y_Per = 1.05f;
		float X_PerCha = 1f;
		float Y_PerCha = 0f;
		bool c_size = true;
		bool c_alpha = true;
		bool c_rotation = true;
		float Start_angle = Random.Range(0.0f,M_start_r);
		
		float StarDis = Mathf.Sqrt((TargetPos.x-StarPos.x)*(TargetPos.x-StarPos.x) + (TargetPos.y-StarPos.y)*(TargetPos.y-StarPos.y));
		// Play time grows with distance and is clamped between 0.4 and M_movespeed. For the test
		// points the distance is about 4.47, giving 1.12, which is clamped to 1.
		float PlayTime = (M_movespeed*StarDis)/M_movespeedGap;
		if(PlayTime<0.4f){
			PlayTime = 0.4f;
		}else if(PlayTime>M_movespeed){
			PlayTime = M_movespeed;
		}
		
		// Unity units are multiplied by 100 before conversion, and divided by 100 on the way back
		// in OnMoveFonting.
		float StarPos_X = CoordinateSystem.UnityXToFlashX(StarPos.x*100);
		float StarPos_Y = CoordinateSystem.UnityYToFlashY(StarPos.y*100);
		float EndPos_X = CoordinateSystem.UnityXToFlashX(TargetPos.x*100);
		float EndPos_Y = CoordinateSystem.UnityYToFlashY(TargetPos.y*100);

		// The control point is the end point plus a factor times the end-to-start offset. The X
		// factor is 1.08 plus a random value between -1 and 1, while the Y factor stays at 1.05
		// because its spread is 0.
		float tmp_MidX = (StarPos_X-EndPos_X) * (X_Per + Random.Range(-X_PerCha,X_PerCha)) + EndPos_X;
		float tmp_MidY = (StarPos_Y-EndPos_Y) * (Y_Per + Random.Range(-Y_PerCha,Y_PerCha)) + EndPos_Y;
		spX = new Spline(StarPos_X,tmp_MidX,EndPos_X);
		spY = new Spline(StarPos_Y,tmp_MidY,EndPos_Y);
		
		// Percent is not added here; OnMoveFonting reads it from the table it receives, so the
		// timer must supply it.
		Hashtable tmpPara1 = new Hashtable();
		tmpPara1.Add("endX",EndPos_X);
		tmpPara1.Add("endY",EndPos_Y);
		tmpPara1.Add("angle",Start_angle);
		tmpPara1.Add("c_size",c_size);
		tmpPara1.Add("c_alpha",c_alpha);
		tmpPara1.Add("c_rotation",c_rotation);

		
		// The timer is created once and reused until the flight completes.
		if(moving2 == null){
			moving2 = (IntervalTimer)Instantiate(TimerLink);
			moving2.transform.parent = transform;
			moving2.name = "Timer_"+ IntervalTimer.ID;
			moving2.ClearInterval();
		}
		moving2.StartIntervalLoopInTimer("OnMoveFonting",tmpPara1,gameObject,
		                                "OnMoveFontComplete",null,PlayTime,M_interval);
	}
	
	public void OnMoveFonting(Hashtable Para){
		float tmp_Percent = (float)Para["Percent"];
		float tmp_angle = (float)Para["angle"];
		bool tmp_size = (bool)Para["c_size"];
		bool tmp_alpha = (bool)Para["c_alpha"];
		bool tmp_rotation = (bool)Para["c_rotation"];
		
		float tmp_x =spX.getPoint(tmp_Percent);
		float tmp_y =spY.getPoint(tmp_Percent);
		float tmp_x2 = (CoordinateSystem.FlashXToUnityX(tmp_x))/100;
		float tmp_y2 = (CoordinateSystem.FlashYToUnityY(tmp_y))/100;
		empty_obj.transform.position = new Vector3(tmp_x2,tmp_y2,0);
		
		if(tmp_size == true){
			// Scale falls from 1 at Percent 0 to MaxScale at Percent 1. Alpha follows the scale
			// only when size change is also on.
			float tmp_scale = 1-(1-MaxScale)*tmp_Percent;
			empty_obj.transform.localScale = new Vector3(tmp_scale,tmp_scale,tmp_scale);
			if(tmp_alpha == true){
				empty_obj.alpha = tmp_scale;
			}
		}
		if(tmp_rotation == true){
			// Start_angle, from 0 up to 2, sets the final rotation: 0 gives 90 degrees, 1 gives
			// -90, and values near 2 approach -270.
			float angle = 90*(1-2*tmp_angle)*tmp_Percent;
			empty_obj.transform.eulerAngles = new Vector3(0,0,angle);
		}
		
		// Leaves a trail star at each tick's position.
		CreateDisStar(tmp_x2,tmp_y2);
	}
	
	public void OnMoveFontComplete(Hashtable Para){
		// Snaps the star to the exact end point, then tears down the star and the timer, nulling
		// both so a new flight can start.
		moving2.ClearInterval();

		float tmp_x = (float)Para["endX"];
		float tmp_y = (float)Para["endY"];
		empty_obj.transform.position =  new Vector3(CoordinateSystem.FlashXToUnityX(tmp_x)/100,CoordinateSystem.FlashYToUnityY(tmp_y)/100,0);
		empty_obj.transform.localScale = new Vector3(MaxScale,MaxScale,MaxScale);
		Destroy(empty_obj.gameObject);
		empty_obj = null;
		
		moving2.Dispose();
		moving2 = null;
	}
	
	public void CreateDisStar(float tmp_x,float tmp_y){
		Effect_starDis StarObj = (Effect_starDis)Instantiate(StarDis_link);
		StarObj.transform.parent = transform;
		StarObj.transform.position = new Vector3(tmp_x,tmp_y,0);
		
		Hashtable PopPara = new Hashtable();
		PopPara.Add("Type",0);
		PopPara.Add("Scale_begin",0.3f);
		PopPara.Add("Scale_Cha",0.06f);
		PopPara.Add("ShowPer",0);
		PopPara.Add("power_direct",1);
		PopPara.Add("power_add",-0.04f);
		StarObj.init(PopPara);
	}
	
	public void ShowRowExp(int Type){
		// Type 1 serves the row test button and type 2 the column one.
		Effect_RowBomb EffectObj = (Effect_RowBomb)Instantiate(RowBomb_link);
		EffectObj.transform.parent = transform;
		EffectObj.transform.position = new Vector3(0.0f,0.0f,0.0f);
		EffectObj.init(Type);
	}
}
