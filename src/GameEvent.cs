using UnityEngine;

/// <summary>
/// 游戏事件 
/// </summary>
public class GameEvent
{
    
    /************GameBoard Event below******************/
    
    /// <summary>
    /// 飞行分数结束
    /// </summary>
    public static string FLY_SCORE_END = "flyscoreend";
}
