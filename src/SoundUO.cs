/*
 * Record of one throttled sound id, the time it was admitted and the seconds it blocks repeats of
 * that id.
 */
using UnityEngine;

public class SoundUO {

    public int id;
    public float lastTime;
    public float waitTime;

}
