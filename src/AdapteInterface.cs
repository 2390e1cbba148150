/*
 * A Sprite subclass whose only working helpers shift a Transform vertically by a given amount, in
 * world or in local space.
 */
using UnityEngine;

public class AdapteInterface : Sprite{
	[HideInInspector]
	public bool Adapted;
	
	public AdapteInterface(){}
	
	public void Adaptation(){
	}
	
	public void MoveBy(Transform Obj,float byNum){
		Obj.position = new Vector3(Obj.position.x,Obj.position.y+byNum,Obj.position.z);
	}
	public void MoveLocalBy(Transform Obj,float byNum){
		Obj.localPosition = new Vector3(Obj.localPosition.x,Obj.localPosition.y+byNum,Obj.localPosition.z);
	}
	
	public void Dispose(){
		base.Dispose();
	}
}
