/*
 * Plays a 4 by 4 sprite-sheet animation by stepping the material's texture offset in quarter steps
 * every speed seconds, then destroys itself once the sixteenth cell is set; it can also spin about
 * the x axis.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{   
	
	public   float speed = 0.03f;
	private int x;
	private int y;
	private float nextFire;
	public bool end;
	public bool rotate;
	
		// Update is called once per frame    
		void LateUpdate()
	{
		if (Time.time > nextFire  && !end)
		{        
			if(  y < 4)
			{
				 
				if(x<5)
				{
				 renderer.material.mainTextureOffset =  new Vector2(0.25f * x   ,0.25f * y );
					x++;
				} 
				
				
				
				
				if(x == 4  )
				{
				y++;
				x = 0;   
			   } 
			   nextFire = Time.time + speed;
			}
			
			if( x  == 0 && y==4)
			{
				end = true;
			 	Destroy(gameObject);
			}
		}
		
		if(rotate){
			gameObject.transform.Rotate(2,0,0);
		}
	}
}
