/*
 * A Sprite subclass with only an empty constructor, adding no behaviour.
 */
using UnityEngine;

public class BackGround : Sprite{
	public BackGround(){
	}
}
