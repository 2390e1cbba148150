/*
 * Test harness for score effects: one button pops a score of 10 at the origin, and another flies a
 * score marker between two fixed points. Each effect is parented to this object and configured by
 * its init.
 */
using UnityEngine;
using System.Collections;

public class PopScore:Sprite {
	public PopScore_style PopScore_link1;
	public FlyScore_style FlyScore_link;
	
	public PopScore(){}
	
	private void OnGUI(){
		Rect push_but1 = new Rect(0.1f*Screen.width,0.05f*Screen.height,0.8f*Screen.width,0.1f*Screen.height);
		if(GUI.Button(push_but1,"PopScore Test1")){
			ShowPopScore1(Vector3.zero,10);
		}
		
		Rect push_but2 = new Rect(0.1f*Screen.width,0.17f*Screen.height,0.8f*Screen.width,0.1f*Screen.height);
		if(GUI.Button(push_but2,"PopFlyScore Test2")){
			ShowFlyScore1(new Vector3(-1.0f,-2.0f,0.0f),new Vector3(1.0f,2.0f,0.0f));
		}
	}
	
	public void ShowPopScore1(Vector3 pos,int score){
		PopScore_style PopScoreObj = (PopScore_style)Instantiate(PopScore_link1);
		PopScoreObj.transform.parent = transform;
		PopScoreObj.transform.position = new Vector3(pos.x, pos.y, pos.z);
		PopScoreObj.init(score);
	}
	
	public void ShowFlyScore1(Vector3 Bpos,Vector3 Epos){
		FlyScore_style FlyScoreObj = (FlyScore_style)Instantiate(FlyScore_link);
		FlyScoreObj.transform.parent = transform;
		// The fly effect gets 40, both end points and an empty option table.
		FlyScoreObj.init(40,Bpos,Epos,new Hashtable());
	}
}
