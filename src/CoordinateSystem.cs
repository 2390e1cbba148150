using UnityEngine;

/// <summary>
/// Converts Flash pixels (origin top left, y down) to Unity pixels (origin at the centre, y up)
/// and back; 100 pixels make one unit. The layout is 480x800 until Reinit.
/// </summary>
public class CoordinateSystem
{
	public static float Width = 480;
	public static float Clip_height = 800;
	public static float Game_Width = 4.8f;

	public static void Reinit(float width, float height){
		Width = width;
		Clip_height = height;
		Game_Width = width / 100f;
	}

	public static float FlashXToUnityX(float x){
		return x - Width / 2f;
	}

	public static float FlashYToUnityY(float y){
		return Clip_height / 2f - y;
	}

	public static float UnityXToFlashX(float x){
		return x + Width / 2f;
	}

	public static float UnityYToFlashY(float y){
		return Clip_height / 2f - y;
	}

	public static float getRealPos(float pos){
		return pos / 100f;
	}
}
