using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's and the game's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the example does (Host, Scenes), from fresh engine and game state with
/// preferences in memory, and hands back what the commands print.
/// </summary>
public static class Play
{
    private static readonly List<(FieldInfo, object)> statics = typeof(GameData).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToList();

    private static StringWriter output = new StringWriter();

    /// <summary>Fresh state; preferences may be set before Start.</summary>
    public static void Reset()
    {
        foreach ((FieldInfo field, object value) in statics) field.SetValue(null, value);
        Engine.Reset();
        UnityEngine.Random.seed = 7;
        output = new StringWriter();
        Console.SetOut(output);
    }

    public static string Start(params string[] args)
    {
        Assert.NotNull(Host.Start(args));
        return output.ToString();
    }

    public static string Launch(params string[] args)
    {
        Reset();
        return Start(args);
    }

    /// <summary>Runs typed commands and returns what they printed.</summary>
    public static string Do(params string[] commands)
    {
        int mark = output.GetStringBuilder().Length;
        foreach (string command in commands) Host.Command(command);
        return output.ToString().Substring(mark);
    }

    public static T One<T>() { return Object.FindObjectsOfType<T>().Single(); }

    public static bool Live(string name) { return GameObject.Find(name) != null; }

    /// <summary>Launch and Play, on the play screen.</summary>
    public static MainPage Game()
    {
        Launch();
        Do("tap PlayButton", "wait 1");
        return One<MainPage>();
    }

    public static Block At(int x, int y) { return Object.FindObjectsOfType<Block>().SingleOrDefault(b => !b.IsNext && b.indexX == x && b.indexY == y); }

    /// <summary>Colours the six starting rows (7 to 12): digits, or B, R, C for the bonus blocks.</summary>
    public static void Paint(params string[] rows)
    {
        for (int y = 0; y < rows.Length; y++)
        {
            for (int x = 0; x < rows[y].Length; x++)
            {
                int bonus = "BRC".IndexOf(rows[y][x]);
                if (bonus >= 0) At(x, y + 7).setBomb(GameConfig.Bomb_Color + bonus);
                else At(x, y + 7).setColour(rows[y][x] - '0');
            }
        }
    }

    /// <summary>The board as show prints it, a string a row.</summary>
    public static string[] Board()
    {
        return Do("show").Split('\n').SkipWhile(l => !l.StartsWith("camera")).Skip(1).Take(GameConfig.DIMENSION_Y).ToArray();
    }

    /// <summary>A tap on a group of three or more on the board, else a wait.</summary>
    public static string AnyGroup()
    {
        string[] board = Board();
        for (int y = 0; y < board.Length; y++)
        {
            for (int x = 0; x < board[y].Length; x++)
            {
                bool[,] seen = new bool[GameConfig.DIMENSION_X, GameConfig.DIMENSION_Y];
                if (char.IsDigit(board[y][x]) && Count(board, seen, x, y, board[y][x]) >= 3) return "tap " + x + " " + y;
            }
        }
        return "wait 0";
    }

    private static int Count(string[] board, bool[,] seen, int x, int y, char colour)
    {
        if (x < 0 || y < 0 || x >= GameConfig.DIMENSION_X || y >= GameConfig.DIMENSION_Y || seen[x, y] || board[y][x] != colour) return 0;
        seen[x, y] = true;
        return 1 + Count(board, seen, x + 1, y, colour) + Count(board, seen, x - 1, y, colour) + Count(board, seen, x, y + 1, colour) + Count(board, seen, x, y - 1, colour);
    }

    /// <summary>Fresh state with the preferences that the iPhone popups read, on the fifth launch.</summary>
    public static void IphonePrefs(int seed)
    {
        Reset();
        UnityEngine.Random.seed = seed;
        PlayerPrefs.SetInt("logTime", 4);
        PlayerPrefs.SetString("RateAppId", "123");
        PlayerPrefs.SetInt("tuijian_Rate", 10);
        PlayerPrefs.SetString("tujian_icon", "promo");
        PlayerPrefs.SetString("tujian_appId", "777");
    }

    /// <summary>A plain board, no group of two anywhere: 0 and 1 in a checkerboard.</summary>
    public static readonly string[] Checker = Enumerable.Range(0, 6).Select(y => y % 2 == 0 ? "0101010101" : "1010101010").ToArray();
}
