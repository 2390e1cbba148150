/*
 * Level select point that stores its level id and sets the Animator's "unlock" bool when that id
 * is at most LevelConfig.unlock_level. Dispose clears the Game link, stops Sprite's loop and
 * destroys the object.
 */
using UnityEngine;

public class SelectPointBase : Sprite {

    [HideInInspector]
    public int levelId;
    [HideInInspector]
    public GameControl Game;
    protected string Name = "Point";
    public Animator BackGrooud_Obj;

    public void init( int levelid ) {
        levelId = levelid;
        if( levelId <= LevelConfig.unlock_level ){
            BackGrooud_Obj.SetBool( "unlock", true );
        }
    }

    public void Dispose() {
        Game= null;
        base.Dispose();
        Destroy( this.gameObject );
    }
}
