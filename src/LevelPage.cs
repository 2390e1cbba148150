/*
 * LevelPage adds no members; all of its behaviour comes from PageInterface.
 */
using UnityEngine;

public class LevelPage : PageInterface
{
}
