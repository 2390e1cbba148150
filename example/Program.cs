// The host's part: plays the device as the options say, builds a scene (Scenes.cs), runs its frames
// and reads typed commands, one a line, running a frame after each.
//   dotnet run --project example -- [game|effects|events|scores|trail|tips] [--screen WxH] [--iphone] [--server URL]
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

// Points preferences at playerprefs.txt before any scene is built, so scene code that reads them
// at start sees that file.
Engine.UsePrefsFile("playerprefs.txt");
// A null result means the scene name matched none in Scenes.Build, so the known names are listed
// and the process exits with code 1.
if (Host.Start(args) == null)
{
    Console.WriteLine("scenes: " + string.Join(", ", Scenes.Names));
    return 1;
}
string line;
while ((line = Console.ReadLine()) != null) Host.Command(line);
return 0;

public static class Host
{
    public static MonoBehaviour Start(string[] args)
    {
        string scene = "game";
        string server = "http://localhost:8000/";
        // Any argument that is not an option becomes the scene name, so the last one wins;
        // --screen and --server each take the next argument as their value.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--screen")
            {
                // The value must be two integers joined by x: --screen 320x480 sets width 320 and
                // height 480.
                string[] size = args[++i].Split('x');
                Screen.width = int.Parse(size[0]);
                Screen.height = int.Parse(size[1]);
            }
            else if (args[i] == "--iphone") GameData.Platform = GameConfig.IPHONE;
            else if (args[i] == "--server") server = args[++i];
            else scene = args[i];
        }
        // The code's own server address is never called: the setting points it at this machine.
        GameData.ServerHost = server.EndsWith("/") ? server : server + "/";
        MonoBehaviour built = Scenes.Build(scene);
        // One frame right away runs Start on the scene's active behaviours before the first
        // command is read; an unknown scene runs no frame.
        if (built != null) Engine.Frame();
        return built;
    }

    public static void Command(string line)
    {
        // A blank line splits into no words, so it hits case null and only advances the one frame
        // below.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case null: break;
            // Seconds become frames at 60 a second, read with a dot as the decimal point whatever
            // the locale: wait 0.5 runs 30 frames, plus the usual one below.
            case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "tap": Tap(w); break;
            // The label is the rest of the line with its inner spaces kept, so gui Play Again
            // presses Play Again; the press is cleared at the end of the frame run below.
            case "gui": Engine.Press(line.Trim().Substring(3).Trim()); break;
            case "send":
                GameObject target = GameObject.Find(w[1]);
                if (target == null) Console.WriteLine("no object " + w[1]);
                else target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
                break;
            // Every object receives OnApplicationPause(true); no command sends false.
            case "background": Engine.Broadcast("OnApplicationPause", true); break;
            case "show": Console.Write(Show()); break;
            default: Console.WriteLine("commands: wait S | tap NAME [N] | tap X Y | gui LABEL | send OBJECT METHOD [ARG] | background | show"); break;
        }
        // Every command ends with exactly one frame, unknown ones and show included, so show
        // prints the state from before that frame.
        Engine.Frame();
    }

    private static void Tap(string[] w)
    {
        int x, y;
        GameObject target;
        // Two integers pick a board cell by column and row (tap 3 4); anything else is a name with
        // an optional 1-based count, so tap 3 looks for an object named 3.
        if (w.Length == 3 && int.TryParse(w[1], out x) && int.TryParse(w[2], out y))
        {
            target = Board().FirstOrDefault(b => b.indexX == x && b.indexY == y)?.gameObject;
        }
        else
        {
            int n = w.Length > 2 ? int.Parse(w[2]) : 1;
            // Matches the name or its clone's name, in creation order, among active objects with
            // an enabled Collider2D: tap PlayButton 2 takes the second such object.
            target = Engine.objects.Where(o => (o.name == w[1] || o.name == w[1] + "(Clone)") && o.activeInHierarchy
                && o.collider2D != null && o.collider2D.enabled).Skip(n - 1).FirstOrDefault();
        }
        // Click refuses a null or unclickable target, so an empty cell and an unmatched name both
        // end here.
        if (!Engine.Click(target)) Console.WriteLine("nothing to tap: " + string.Join(" ", w.Skip(1)));
    }

    /// <summary>
    /// Next-piece previews are Blocks too, and leaving them out keeps the board grid and the
    /// preview row apart.
    /// </summary>
    private static Block[] Board() { return Object.FindObjectsOfType<Block>().Where(b => !b.IsNext).ToArray(); }

    /// <summary>
    /// A bonus block prints one of the three letters, picked by how far its colour lies past
    /// GameConfig.Bomb_Color; any other block prints its colour as a digit, so colour 3 shows as 3.
    /// </summary>
    private static char Cell(Block b) { return b.isBouns ? "BRC"[b.colour - GameConfig.Bomb_Color] : (char)('0' + b.colour); }

    private static string Label(WindowsBase w)
    {
        // Any window that is not a Popup is named by its type.
        if (!(w is Popup)) return w.GetType().Name;
        // A popup is known by its parts' art: title, message and buttons.
        return "Popup(" + string.Join(" ", w.transform.Cast<Transform>().SelectMany(p => p.Cast<Transform>())
            .Where(l => l.name.EndsWith("(Clone)")).Select(l => l.name.Replace("(Clone)", ""))) + ")";
    }

    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("pages: " + string.Join(" ", Object.FindObjectsOfType<PageInterface>().Select(p => p.GetType().Name)));
        s.AppendLine("windows: " + string.Join(" ", Object.FindObjectsOfType<WindowsBase>().Select(Label)));
        // The template is named LockUILink without the suffix, so only a clone matches.
        if (GameObject.Find("LockUILink(Clone)") != null) s.AppendLine("lock screen");
        s.AppendLine("live objects: " + Engine.objects.Count(o => o.activeInHierarchy));
        foreach (ScreenAdaptation a in Object.FindObjectsOfType<ScreenAdaptation>())
        {
            Camera c = a.gameObject.camera;
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "camera: size {0:0.###} aspect {1:0.###} clip {2:0.###}", c.orthographicSize, c.aspect, ScreenAdaptation.clip_height));
        }
        foreach (MainPage main in Object.FindObjectsOfType<MainPage>())
        {
            // One row of dots per board row, printed from row 0 down; blocks at or beyond
            // DIMENSION_Y are left out so they cannot index past the grid.
            StringBuilder[] rows = Enumerable.Range(0, GameConfig.DIMENSION_Y).Select(i => new StringBuilder(new string('.', GameConfig.DIMENSION_X))).ToArray();
            foreach (Block b in Board().Where(b => b.indexY < GameConfig.DIMENSION_Y)) rows[b.indexY][b.indexX] = Cell(b);
            foreach (StringBuilder row in rows) s.AppendLine(row.ToString());
            // Preview blocks print left to right by indexX, with the same characters as board
            // cells.
            s.AppendLine("next: " + new string(Object.FindObjectsOfType<Block>().Where(b => b.IsNext).OrderBy(b => b.indexX).Select(Cell).ToArray()));
            s.AppendLine("level " + main.LevelNum.crrrentScore + " score " + main.ScoreNum.crrrentScore + " best " + main.HighNum.crrrentScore);
        }
        foreach (OverWins over in Object.FindObjectsOfType<OverWins>())
        {
            s.AppendLine("game over: score " + over.ScoreNum.crrrentScore + " best " + over.BestNum.crrrentScore);
        }
        return s.ToString();
    }
}
