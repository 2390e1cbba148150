/*
 * Test harness with one button that spawns a TrailLine1 effect under this object, running from
 * (-1.5, -2) to (1.5, 2).
 */
using UnityEngine;

public class TrailLine_Main : MonoBehaviour {
	public TrailLine1 TrailLine_link;

	void OnGUI(){
		Rect push_but1 = new Rect(0.1f*Screen.width,0.05f*Screen.height,0.8f*Screen.width,0.1f*Screen.height);
		if(GUI.Button(push_but1,"trailLine1")){
			ShowTrailLine1(new Vector3(-1.5f,-2.0f,0.0f),new Vector3(1.5f,2.0f,0.0f));
		}
	}
	
	public void ShowTrailLine1(Vector3 b_pos,Vector3 e_pos){
		TrailLine1 Obj = (TrailLine1)Instantiate(TrailLine_link);
		Obj.transform.parent = transform;
		Obj.init(b_pos,e_pos);
	}
}
