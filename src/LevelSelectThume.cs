/*
 * LevelSelectThume adds no members; its behaviour comes from SelectPointBase.
 */
using UnityEngine;

public class LevelSelectThume : SelectPointBase
{
}
