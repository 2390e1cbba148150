/*
 * A single board tile that draws its colour as a child image, reports clicks to the owning
 * MainPage, and on removal either shows an explosion or falls off screen. The colour setter
 * rebuilds the image each time and picks the normal or bonus image set from state, so state must
 * be set before colour. Dropped tiles move under a per-frame handler until they pass the bottom
 * limit, then Dispose tells the page that one drop finished.
 */
using UnityEngine;

public class Block: Sprite{
	public GameObject[] blocks;
	public GameObject[] BounsImgs;
	public Animator Direct_link;
	[HideInInspector]
	public int _colour;
	[HideInInspector]
	public MainPage Game;
	[HideInInspector]
	public int state = GameConfig.N;
	[HideInInspector]
	public bool IsNext;
	
	[HideInInspector]
	public bool isBouns;
	[HideInInspector]
	public int indexX;
	[HideInInspector]
	public int indexY;
	[HideInInspector]
	public int targetY;
	[HideInInspector]
	public int targetX;
	private GameObject block_img;
	private bool CanPress = true;
	private bool over;
	private float _vx;
	private float _vy;
	/// <summary>
	/// Added to the vertical speed each frame, in the same units as x and y.
	/// </summary>
	private float G = 1.50f;
	
	
	public int colour{
		get{
			return _colour;
		}
		// Replaces any existing image. Bonus colours are numbered after the normal ones, so colour
		// Block_num maps to BounsImgs[0]. Column and row bombs also get two Direct_link animators
		// 0.2 units to either side, vertically or horizontally.
		set{
		    _colour=value;
			if(block_img != null){
				Destroy(block_img.gameObject);
			}
			
			if(state == GameConfig.N){
				block_img = (GameObject)Instantiate(blocks[_colour]);
				block_img.transform.parent = transform;
				block_img.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.y);
			}else{
				block_img = (GameObject)Instantiate(BounsImgs[_colour-GameConfig.Block_num]);
				block_img.transform.parent = transform;
				block_img.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.y);
				if(colour == GameConfig.ColBomb_Color){
					Animator tmpAnimator1 = (Animator)Instantiate(Direct_link,new Vector3(transform.position.x,transform.position.y-0.2f,0),Quaternion.identity);
					tmpAnimator1.transform.parent = transform;
					
					Animator tmpAnimator2 = (Animator)Instantiate(Direct_link,new Vector3(transform.position.x,transform.position.y+0.2f,0),Quaternion.Euler(new Vector3(0,0,180)));
					tmpAnimator2.transform.parent = transform;
				}else if(colour == GameConfig.RowBomb_Color){
					Animator tmpAnimator1 = (Animator)Instantiate(Direct_link,new Vector3(transform.position.x+0.2f,transform.position.y,0),Quaternion.Euler(new Vector3(0,0,90)));
					tmpAnimator1.transform.parent = transform;
					
					Animator tmpAnimator2 = (Animator)Instantiate(Direct_link,new Vector3(transform.position.x-0.2f,transform.position.y,0),Quaternion.Euler(new Vector3(0,0,-90)));
					tmpAnimator2.transform.parent = transform;
				}
			}
		}
	}
	
	/// <summary>
	/// Sets colour before moving the tile; the image is already parented, so it follows the move.
	/// Preview tiles (IsNext) use the NBHOLD_OFF_Y row offset and others use BHOLD_OFF_Y; for
	/// example, indexX 2 sits at BHOLD_OFF_X + 2 * BLOCK_SIZE.
	/// </summary>
	public void init(int i_x,int i_y,int i_colour,bool _IsNext){
		isBouns = false;
		indexX = i_x;
		indexY = i_y;
		colour=i_colour;
		IsNext = _IsNext;
		if(IsNext){
				SetFlashPostion(GameConfig.BHOLD_OFF_X+indexX*GameConfig.BLOCK_SIZE,GameConfig.NBHOLD_OFF_Y+indexY*GameConfig.BLOCK_SIZE);
		}else{
				SetFlashPostion(GameConfig.BHOLD_OFF_X+indexX*GameConfig.BLOCK_SIZE,GameConfig.BHOLD_OFF_Y+indexY*GameConfig.BLOCK_SIZE);
		}
	}
	
	public void setColour( int i_colour){
		colour= i_colour;
	}
	
	public void setUnclickable(){
		CanPress=false;
	}
	
	public void setClickable(){
		CanPress=true;
	}
	
	public void setBomb(int cloors){
		isBouns=true;
		// Must come before the colour assignment, because the setter reads state to choose from
		// BounsImgs.
		state = GameConfig.B;
		colour=cloors;
	}
	
	private void OnMouseDown(){
	
		// Preview tiles and tiles marked unclickable ignore clicks.
		if(! IsNext && CanPress){
			Game.blockClicked(this);
		}
	}
	
	public void Drop(){
		// Makes Dispose report a finished drop instead of showing an explosion.
		over=true;
		falls(publicMethods.getRandom(-6,6),publicMethods.getRandom(-20,0));
	}
	
	public void falls(int vx,int vy){
		_vx = vx;
		_vy = vy;
		onEnterFrame("enterFrame",null);
	}
	
	public void enterFrame(){
		// Gravity is applied before moving. A start speed of -20 lowers y by 18.5 on the first
		// frame, then by less each frame until the speed turns positive and y grows. Once y passes
		// 850, the handler is removed and the tile disposed.
		_vy  =  _vy + G;
		SetFlashPostion(x+_vx,y+_vy);
		if(y>850){
			RemoveEnterFrame();
			Dispose();
		}
	}
	
	public void Dispose(){
		// A tile that is not dropping shows the effect for its kind: normal, bomb, row bomb or
		// column bomb. Row and column bombs use ShowRowExp types 1 and 2.
		if(!over){
			if(!isBouns && state == GameConfig.N)
				Game.ShowExplision(colour,transform.position.x,transform.position.y);
			else if(isBouns){
				if(colour == GameConfig.Bomb_Color){
					Game.ShowBombExplision(transform.position.x,transform.position.y);
				}else if(colour == GameConfig.RowBomb_Color){
					Game.ShowRowExp(1,0.0f,transform.position.y);
				}else if(colour == GameConfig.ColBomb_Color){
					Game.ShowRowExp(2,transform.position.x,0.0f);
				}
			}
		}else{
			Game.DropOneComplete();
		}
		Game = null;
		base.Dispose();
		Destroy(gameObject);
	}
}
