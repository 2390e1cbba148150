/*
 * Static game tuning values: board size, timing, scoring, sound ids and special block colours. The
 * colour list stays null until init is called, which GameControl.Start does before anything else.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 游戏相关属性 
/// </summary>
public class GameConfig
{
    /// <summary>
    /// 设备类型
    /// </summary>
    public static int IPHONE = 1;
    /// <summary>
    /// The two device ids are compared against GameData.Platform to choose the native interface and
    /// the branch each wrapper takes.
    /// </summary>
    public static int ANDROID = 2;
    public static ArrayList BLOCK_COLOURS;
    public static int N;
    public static float Game_Width = 4.8f;
    public static float Game_Height = 8.0f;
    /// <summary>
    /// 音效ID
    /// </summary>
    public static int HighScoreClip = 1; 
    /// <summary>
    /// Sound ids 1 to 10 are all distinct and are passed to the sound manager, for example by
    /// HelpWins.CloseHandle.
    /// </summary>
    public static int BubbleClip = 2;
    public static int AddScoreClip = 3;
    public static int CrushClip = 4;
    public static int BombClip = 5;
    public static int rowBombClip = 6;
    public static int BounsClip = 7;
    public static int AddRowClip = 8;
    public static int ErrorClip = 9;
    public static int GameOverClip = 10;
    /// <summary>
    /// 方块颜色种类数
    /// </summary>
    public static int Block_num;
    /// <summary>
    /// The board is 10 columns by 13 rows.
    /// </summary>
    public static int DIMENSION_X = 10;
    public static int DIMENSION_Y = 13;
    /// <summary>
    /// 每格大小
    /// </summary>
    public static int BLOCK_SIZE = 46;
    /// <summary>
    /// 游戏界面偏移动量
    /// </summary>
    public static int BHOLD_OFF_X = 34; 
    public static int BHOLD_OFF_Y = 127;
    /// <summary>
    /// 行计时基数
    /// </summary>
    public static int LEVEL_INITIALTIMEPERROW = 5000;
    /// <summary>
    /// 行计时器
    /// </summary>
    public static int LEVEL_TIMEPERROWDECREASE = 200;
    /// <summary>
    /// 设置行计时器最小值
    /// </summary>
    public static int LEVEL_MINTIMEPERROW = 2000;
    public static int BLOCK_ADDROWTIME = 100;
    /// <summary>
    /// 最小行数
    /// </summary>
    public static int LEVEL_ROWS = 10;
    /// <summary>
    /// 掉落减速度
    /// </summary>
    public static int BLOCK_FALLACCELERATION = 1000; 
    /// <summary>
    /// 行下一块偏移动量
    /// </summary>
    public static int NBHOLD_OFF_Y = 752; 
    public static int BLOCK_INITIALROWS = 6;
    /// <summary>
    /// A group must hold at least three blocks to count.
    /// </summary>
    public static int BLOCK_MINGROUPSIZE = 3;
    public static int BLOCK_BOMBEXPLODERADIUS = 2;
    public static int SCORE_GROUP = 10;
    public static int SCORE_EXTRA = 4;
    //炸弹分数
    public static int SCORE_BOMB = 100;
    //炸弹的范围
    public static int BLOCK_BOMBGROUPSIZE = 13;
    //行合并，炸弹范围
    public static int BLOCK_BOMBRCGROUPSIZE = 11;
    /// <summary>
    /// 炸弹
    /// </summary>
    public static int BLOCK_BOMBMINSIZE = 8;
    //块合并速度
    public static int BLOCK_MERGESPEED= 200;
    //最小值
    public static int B = 1;
    /// <summary>
    /// Special block colours 5, 6 and 7 come right after the ordinary colours 0 to 4 that init
    /// builds, so they never match an ordinary colour.
    /// </summary>
    public static int Bomb_Color = 5;
    public static int RowBomb_Color = 6;
    public static int ColBomb_Color = 7;
    public static void init()
    {
        // Rebuilds the list on each call, so calling init again resets it to the five colours
        // instead of adding duplicates.
        BLOCK_COLOURS = new ArrayList();
        BLOCK_COLOURS.Add(0);
        BLOCK_COLOURS.Add(1);
        BLOCK_COLOURS.Add(2);
        BLOCK_COLOURS.Add(3);
        BLOCK_COLOURS.Add(4);
        // Block_num is taken from the list, so adding a colour above also raises the colour count
        // (5 here).
        Block_num = BLOCK_COLOURS.Count;
    }
}
