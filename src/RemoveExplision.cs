/*
 * Destroys its GameObject 1.5 seconds after Start, through a coroutine that waits and then calls
 * Destroy.
 */
using UnityEngine;
using System.Collections;

public class RemoveExplision : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine( Dispose() );
	}

    System.Collections.IEnumerator Dispose() {
        yield return new WaitForSeconds( 1.5f );
        Destroy( this.gameObject );
    }

}
