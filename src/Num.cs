/*
 * Shows one digit by cloning ten digit prefabs from one of three prefab sets, parenting the clones
 * under this object, and placing only the chosen clone at this object's position while moving the
 * rest far off screen. init must run before Reset or setNum, because it builds NumberArray, the
 * list those two methods index by digit. setNum(-1) hides the digit, and setNum with 0 to 9 shows
 * that digit in place of the one shown before.
 */
using UnityEngine;
using System.Collections;

public class Num : MonoBehaviour {

    /// <summary>
    /// Each set is indexed by digit, so the set chosen in init needs at least ten entries; the type
    /// string "MainNum", "WinNum" or "PopNum" picks the set.
    /// </summary>
    public GameObject[] MainNum;
    public GameObject[] WinNum;
    public GameObject[] PopNum;

    private string NumName;
    private int currentNum;
    private ArrayList NumberArray;
    private bool show;
    /// <summary>
    /// True while one clone is placed at this object's position rather than parked off screen.
    /// </summary>
    [HideInInspector]
    public bool visible;

    void Start() {

    }

    public void init( string type,  bool show ,float size) {
        this.show = show;
        this.NumName = type;
        GameObject tmpnum;

        for ( int i = 0; i < 10; i++) {
            if ( NumberArray == null) {
                this.NumberArray = new ArrayList();
            }

            // Each clone starts at this object's x and y with z 0, then takes the given size on x
            // and y and 0 on z.
            tmpnum = (GameObject)UnityEngine.Object.Instantiate( getQuoteObj( i ), new Vector3( transform.position.x, transform.position.y, 0f ), Quaternion.identity );
            tmpnum.transform.parent = transform;
            tmpnum.transform.localScale = new Vector3( size, size, 0f );
            this.NumberArray.Add( tmpnum );
            // currentNum starts at 0, so after init only the 0 clone stays in place, and only when
            // show is true.
            if ( currentNum != i || show == false ) {
                setNumGone( tmpnum );
            } else {
                visible = true;
            }
        }
    }

    public void Reset() {
        currentNum = 0;
        visible = false;
        GameObject tmpnum;
        for ( int i = 0; i < 10; i++) {
            tmpnum = (GameObject)this.NumberArray[ i ];
            if ( currentNum != i || show == false ) {
                setNumGone( tmpnum );
            } else {
                visible = true;
                setNumShow( tmpnum );
            }
        }
    }

    private void setNumGone( GameObject tmp ) {
        // Hiding keeps x and z but moves y to 1000 world units; the clone stays active.
        tmp.transform.position = new Vector3( transform.position.x, 1000f ,transform.position.z);
    }
    private void setNumShow( GameObject tmp ) {
        tmp.transform.position = this.transform.position;

    }

    public void setNum( int tmp ) {
        // -1 hides the digit now shown and resets currentNum to 0, so a later Reset or setNum
        // starts from 0.
        if ( tmp == -1 ) {
            visible = false;

            setNumGone( NumberArray[currentNum] as GameObject );
            currentNum = 0;
        } else if ( visible = true && this.currentNum != tmp ) {
            setNumGone( NumberArray[currentNum] as GameObject );
            currentNum = tmp;
            setNumShow( NumberArray[currentNum] as GameObject );
        } else {
            visible = true;
            currentNum = tmp;

            setNumShow( NumberArray[currentNum] as GameObject );
        }
    }
    /// <summary>
    /// Any other type name returns null.
    /// </summary>
    private GameObject getQuoteObj( int index ) {
        if ( NumName.Equals( "MainNum" ) ) {
            return MainNum[index];
        } else if ( NumName.Equals( "WinNum" ) ) {
            return WinNum[index];
        } else if ( NumName.Equals( "PopNum" ) ) {
            return PopNum[index];
        }
        return null;
    }
}
