/*
 * Base for animated game objects on top of EventDispatcher. It keeps Flash-style x, y, rotation
 * and alpha values and pushes each change to the Transform or the renderers, converting positions
 * through CoordinateSystem. Its enter-frame loop, started by onEnterFrame with a method name,
 * sends that message from Update at most once per DalayTime seconds until RemoveEnterFrame or
 * Dispose stops it. Only one handler is active at a time, and a new onEnterFrame replaces the old
 * one.
 */
using UnityEngine;
using System.Collections;

public class Sprite : EventDispatcher {
    /// <summary>
    /// Minimum seconds between handler calls; subclasses set their own value.
    /// </summary>
    protected float DalayTime = 0.018f;
    private bool Runing;
    private float LastTime;
    private string UpdateHandle;
    private Hashtable UpdatePara;
    /// <summary>
    /// Halts the loop without clearing the handler, so it resumes when set back to false.
    /// </summary>
    protected bool PauseRuning;

    private float _x;
    private float _y;
    private float _rotation;
    private float _alpha = 1;

    public float rotation {
        get {
            return _rotation;
        }
        set {
            _rotation = value;
            SetFlashRotation();
        }
    }

    public float x {
        get {
            return _x;
        }
        set {
            _x = value;
            // Setting either coordinate reapplies both stored coordinates through SetFlashPostion.
            SetFlashPostion( _x, _y );
        }
    }

    public float y {
        get {
            return _y;
        }
        set {
            _y = value;
            SetFlashPostion( _x, _y );
        }
    }

    /// <summary>
    /// Stores y without moving the object.
    /// </summary>
    public float Y {
        get {
            return _y;
        }
        set {
            _y = value;
        }
    }

    public float alpha {
        get {
            return _alpha;
        }
        set {
            _alpha = value;
            alphaTo( gameObject, _alpha );
        }
    }

    /// <summary>
    /// Derived from alpha above 0. Setting true restores alpha 1 and enables any 2D collider;
    /// setting false zeroes alpha and disables the collider only when alpha was not already 0.
    /// </summary>
    public bool visible {
        get {
            return ( ( _alpha > 0 ) ? true : false );
        }
        set {
            if ( value == true ) {

                if ( _alpha != 1 ) {
                    alpha = 1;
                }
                if ( gameObject.collider2D != null ) {
                    gameObject.collider2D.enabled = true;
                }


            } else {

                if ( _alpha != 0 ) {
                    alpha = 0;
                    if ( gameObject.collider2D != null ) {
                        gameObject.collider2D.enabled = false;
                    }
                }
            }
        }
    }

    public float scale {
        get {
            // Reads only the x scale; the setter applies one value to all three axes.
            return this.transform.localScale.x;
        }
        set {
            this.transform.localScale = new Vector3( value, value, value );
        }
    }

    public void SetPostion( float x, float y ) {
        // Both coordinates pass through getRealPos, and z is always 0.
        transform.position = new Vector3( CoordinateSystem.getRealPos(x), CoordinateSystem.getRealPos(y), 0 );
    }

    public void SetLocalPostion( float x, float y ) {
        transform.localPosition = new Vector3( CoordinateSystem.getRealPos( x ), CoordinateSystem.getRealPos( y ), 0 ); ;
    }

    public void SetFlashPostion( float x, float y ) {
        _x = x;
        _y = y;
        SetPostion( CoordinateSystem.FlashXToUnityX( x ), CoordinateSystem.FlashYToUnityY( y ) );
    }

    public void SetFlashRotation() {
        if ( !float.IsNaN( _rotation ) ) {
            // The angle's sign is flipped for the z rotation; a NaN angle is only logged and
            // leaves the transform unchanged.
            transform.eulerAngles = new Vector3( 0f, 0f, -_rotation );
        } else {
            print( "is " + "Nan" + "============" + _rotation );
        }
    }

    /// <summary>
    /// Recurses into the children first, then sets the first material's color to white with alpha
    /// a, which replaces any existing tint.
    /// </summary>
    void alphaTo( GameObject target, float a ) {
        foreach ( Transform t in target.transform ) {
            alphaTo( t.gameObject, a );
        }
        if ( target.renderer ) {
            if ( target.gameObject.renderer.materials.Length > 0 ) {

                target.gameObject.renderer.materials[ 0 ].color = new Color( 1f, 1f, 1f, a );
            } else {
                target.gameObject.renderer.material.color = new Color( 1f, 1f, 1f, a );
            }
        }
    }

    void Update() {
        if ( Runing && !PauseRuning ) {
            DoEnterEvent();
        }
    }

    void DoEnterEvent() {
        // A LastTime of 0 marks a loop not yet started, so the first call comes DalayTime after
        // the first tick.
        if ( LastTime == 0 ) {
            LastTime = Time.time;
        }
        float curTime = Time.time;
        if ( curTime - LastTime >= DalayTime ) {
            LastTime = curTime;

            // When the parameters carry a "target", the message goes to that object, which is cast
            // to PageInterface; otherwise it goes to this GameObject with the table as its
            // argument.
            if( UpdatePara != null && UpdatePara.Contains( "target" ) ){
                ( UpdatePara[ "target" ] as PageInterface).SendMessage( UpdateHandle, UpdatePara );
            }else{
                this.gameObject.SendMessage( UpdateHandle, UpdatePara );
            }

        } 
    }

    public void onEnterFrame( string updateHandle, Hashtable updatePara ) {
        // Resetting LastTime makes a new handler wait a full DalayTime before its first call.
        this.LastTime = 0;
        this.UpdateHandle = updateHandle;
        this.UpdatePara = updatePara;
        Runing = true;
    }

    public void RemoveEnterFrame() {
        Runing = false;
        UpdateHandle = null;
        UpdatePara = null;
    }

    public bool isRunning() {
        return Runing;
    }

    /// <summary>
    /// Stops the loop before destroying, so no handler is sent while the object is being removed.
    /// </summary>
    public void Dispose() {
        RemoveEnterFrame();
        Destroy( this.gameObject );
    }

}
