/*
 * One-dimensional cubic Hermite spline through three values. Each key is an ArrayList pair holding
 * a value and a tangent; Calculate derives the tangents, and getPoint maps t from 0 to 1 onto the
 * two segments and interpolates between them. End tangents use the one-sided difference, while
 * each inner tangent averages the differences on its two sides.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// d = (xn - xn-1) - sys.previousAverageGradient
/// sys.average = sys.previousAverageGradient + 0.5*d
/// @description Spline
/// </summary>
public class Spline {
    private ArrayList keys;


    public Spline( float p1, float p2, float p3) {
        InitSpline( p1, p2, p3 );
    }


    public void InitSpline( float p1, float p2, float p3 ) {
        keys = new ArrayList();
        addKey( p1 );
        addKey( p2 );
        addKey( p3 );
        Calculate( false );
    }

    private void addKey( float key  ) {
        // Both slots start as the value; Calculate later replaces the second slot with a tangent.
        ArrayList tmp = new ArrayList();
        tmp.Add( key );
        tmp.Add( key );
        keys.Add( tmp );
    }

    /// <summary>
    /// When cycled is true, the first key is appended again and the end tangents wrap around; the
    /// constructor always passes false.
    /// </summary>
    private void Calculate( bool cycled ) {
        if( cycled ){
            keys.Add( keys[0] );
        }
        float x, y, z;
        if( cycled ){
            x = Get2Keys( 0 ,0) - Get2Keys( keys.Count - 2 ,0);
            y = Get2Keys( 1 ,0) - Get2Keys( 0 ,0);
            z = y - x;
            Set2Keys( 0, 1, ( x + 0.5f* z ) );
            Set2Keys( keys.Count-1, 1, Get2Keys( 0, 1) );
        }else if( (keys.Count) > 1 ){
            // For example, with keys 0, 10 and 30, the start tangent is 10, the end tangent is 20,
            // and the loop gives the middle key 10 + 0.5*(20 - 10) = 15.
            Set2Keys( 0, 1, ( Get2Keys(1,0) - Get2Keys(0,0) ) );
            Set2Keys( keys.Count - 1, 1, ( Get2Keys(keys.Count-1,0) - Get2Keys(keys.Count-2,0) ) );
        }
        for( int i = 1; i <( keys.Count-1) ; i++) {
            x = Get2Keys( i , 0 ) - Get2Keys( i-1 , 0);
            y = Get2Keys( i+1 ,0) - Get2Keys( i ,0);
            z = y - x;
            Set2Keys( i, 1, ( x + 0.5f*z ) ) ;
        }
    }

    private float getSectors() {
        return keys.Count - 1;
    }

    public float getPoint( float t ) {
        // Three keys make two sectors, so step is 0.5; t = 0.75 gives block 1 with local t 0.5,
        // and any t of 1 or more returns the last value.
        float step = 1.0f / getSectors();
        int block = (int)Mathf.Floor( t / step);
        if( block >= getSectors() ){
            return Get2Keys(  keys.Count-1,0 );
        }
        return getFrame( block, ( t - block * step) / step);
    }

    private float getGlobalGradient( float t ) {
        float step = 1.0f / getSectors();
        int block = (int)Mathf.Floor( t / step );
        if( block >= getSectors() ){
            return Get2Keys( keys.Count-1,0 );
        }
        float localT = (t - block * step) / step;
        return getGradient( block, localT);
    }

    private float getGradient( int i, float t ) {
        return GetGradient( Get2Keys(i,0), Get2Keys(i+1,0), Get2Keys(i,1), Get2Keys(i+1,1), t );
    }

    private float getFrame(  int i,  float t ) {
        return SplineInterpolation( Get2Keys(i,0), Get2Keys(i+1,0), Get2Keys(i,1), Get2Keys(i+1,1), t );
    }

    /// <summary>
    /// Hermite basis weights: the result is x1 at t = 0 and x2 at t = 1, and r1 and r2 set the
    /// slopes at the two ends.
    /// </summary>
    private float SplineInterpolation(  float x1, float x2,  float r1,  float r2,  float t ) {
        float tSquare = t * t;
        float tCube = tSquare * t;
        return x1 * ( 2 * tCube - 3 * tSquare + 1) + r1 * ( tCube - 2 * tSquare + t ) + x2 * ( -2 * tCube + 3 * tSquare ) + r2 * ( tCube - tSquare );
    }

    /// <summary>
    /// Derivative of SplineInterpolation with respect to the local t, one basis derivative per
    /// term.
    /// </summary>
    private float GetGradient(  float x1, float x2,  float r1,  float r2, float t) {
        float tSquare = t * t;
        return 6*x1*( tSquare - t) + r1* ( 3*tSquare - 4*t + 1) +  6*x2*( t - tSquare) + r2*( (3*tSquare) - 2*t);
    }

    /// <summary>
    /// Slot 0 holds the key's value and slot 1 holds its tangent.
    /// </summary>
    public float Get2Keys( int i, int j ) {
        ArrayList  arr = keys[ i ] as ArrayList;
        return (float)arr[ j ];
    }

    public void Set2Keys( int i, int j, float value ) {
        ArrayList  arr = keys[ i ] as ArrayList;
        arr[ j ] = value;
    }

}
