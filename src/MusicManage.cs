/*
 * MusicManage adds no members; all of its behaviour comes from SoundBase.
 */
using UnityEngine;

public class MusicManage : SoundBase
{
}
