/*
 * Base audio player over the object's AudioSource that adds per-id throttling. CheckSoundById
 * admits an id only when it is not already waiting, records the id in WaitHash, and starts
 * Sprite's enter-frame loop so that updateTime can drop ids whose wait has passed. Mute, pause and
 * resume act on that same AudioSource.
 */
using UnityEngine;
using System.Collections;

public class SoundBase : Sprite {
    private Hashtable WaitHash;

    void Start() {
        // WaitHash is created here, so CheckSoundById needs Start to have run first.
        DalayTime = 0.02f;
        WaitHash = new Hashtable();
    }

    public void Pause() {
        audio.Stop();
        if( WaitHash != null ){
            // Pausing also drops every pending wait, so any id can play again after Resume.
            RemoveEnterFrame();
            WaitHash.Clear();
        }
    }

    public void Resume() {
        audio.Play();
    }

    public void Mute() {
        audio.mute  = true;
    }

    public void UnMute() {
        audio.mute  = false;
    }

    public bool CheckSoundById( int SoundId  , float WaitTime ) {
        if( WaitHash.ContainsKey(  SoundId ) ){
            return false;
        }
        SoundUO Si = new SoundUO();
        Si.id = SoundId; 
        Si.waitTime = WaitTime;
        Si.lastTime = Time.time;
        WaitHash.Add( SoundId, Si );
        if( !isRunning() ){
            onEnterFrame( "updateTime" , null );
        }
        return true;
    }

    /// <summary>
    /// Removes at most one expired id per tick and leaves the loop right after, so the changed
    /// table is not enumerated further; once the table is empty, the enter-frame loop stops.
    /// </summary>
    public void updateTime() {
        if( WaitHash.Count > 0 ){
            foreach( DictionaryEntry de in WaitHash )
            {
                SoundUO Si = (SoundUO)WaitHash[ de.Key ];
                if( Si.lastTime != 0 ){
                    float nt = Time.time;
                    if( (nt - Si.lastTime) > Si.waitTime ){
                        WaitHash.Remove( de.Key );
                        break;
                    }
                }

            }
        }else{
            RemoveEnterFrame();
        }
    }
}
