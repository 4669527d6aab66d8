using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the example's scenes and typed commands.
static class Play
{
    // A launch on a new save folder, or on the given one.
    public static string Launch(SystemLanguage language = SystemLanguage.English, string saves = null)
    {
        Application.persistentDataPath = saves ?? Directory.CreateTempSubdirectory().FullName;
        Application.systemLanguage = language;
        Application.platform = RuntimePlatform.LinuxPlayer;
        return Program.Begin();
    }

    public static string Run(params string[] lines) => string.Concat(lines.Select(Program.Run));

    public static string Repeat(string line, int times) => Run(Enumerable.Repeat(line, times).ToArray());

    // Through the story into the maze.
    public static string ToMaze(SystemLanguage language = SystemLanguage.English, string saves = null)
    {
        Launch(language, saves);
        return Run("click Play") + Repeat("click next", 23);
    }

    // Through the landing dialogue, until the player can move.
    public static string ToField(SystemLanguage language = SystemLanguage.English, string saves = null) =>
        ToMaze(language, saves) + Repeat("click firstnext", 3);

    public static string ToCastle(SystemLanguage language = SystemLanguage.English) => ToField(language) + Walk((0, 0), (15, 9));

    // The mine-free cells that can be reached from a cell, each with the cell it is reached from.
    public static Dictionary<(int x, int y), (int x, int y)> Reach((int x, int y) from)
    {
        GameObject[,] field = Object.FindObjectOfType<MineLayer>().mineField;
        var previous = new Dictionary<(int x, int y), (int x, int y)> { [from] = from };
        var queue = new Queue<(int x, int y)>(new[] { from });
        while (queue.Count > 0)
        {
            var (x, y) = queue.Dequeue();
            foreach (var (nx, ny) in new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) })
            {
                if (nx >= 0 && nx < 16 && ny >= 0 && ny < 10 && field[nx, ny] == null && previous.TryAdd((nx, ny), (x, y)))
                {
                    queue.Enqueue((nx, ny));
                }
            }
        }
        return previous;
    }

    // Walks the player from cell to cell over mine-free cells, holding the arrow keys.
    public static string Walk((int x, int y) from, (int x, int y) to)
    {
        var previous = Reach(to);
        Transform pirate = GameObject.FindGameObjectWithTag("Player").transform;
        float step = pirate.GetComponent<player>().speed * Time.deltaTime;
        string output = "";
        for (var cell = from; cell != to; )
        {
            cell = previous[cell];
            float dx = (-5.2f + cell.x * 0.65f - pirate.position.x) / step, dy = (-4.1f + cell.y * 0.9f - pirate.position.y) / step;
            output += Hold(dx > 0 ? "RightArrow" : "LeftArrow", dx) + Hold(dy > 0 ? "UpArrow" : "DownArrow", dy);
        }
        return output;
    }

    static string Hold(string key, float frames) => Mathf.Abs(frames) < 0.5f ? "" : Program.Run($"hold {key} {(int)(Mathf.Abs(frames) + 0.5f)}");

    // Walks from the start to a cell beside a mine and steps onto the mine.
    public static string HitMine()
    {
        GameObject[,] field = Object.FindObjectOfType<MineLayer>().mineField;
        var cell = Reach((0, 0)).Keys.First(c => c.x < 15 && field[c.x + 1, c.y] != null || c.y < 9 && field[c.x, c.y + 1] != null);
        string key = cell.x < 15 && field[cell.x + 1, cell.y] != null ? "key RightArrow" : "key UpArrow";
        string output = Walk((0, 0), cell);
        for (int i = 0; i < 20 && !output.Contains("scoretext"); i++)
        {
            output += Program.Run(key);
        }
        return output;
    }

    // Clicks each gear until it stands at the angle.
    public static void TurnAll(float angle)
    {
        List<GameObject> gears = Host.objects.Where(g => g.name == "gear(Clone)" && g.activeInHierarchy).ToList();
        for (int i = 0; i < gears.Count; i++)
        {
            for (int turns = 0; turns < 4 && gears[i].transform.localEulerAngles.z != angle; turns++)
            {
                Program.Run("click gear(Clone) " + (i + 1));
            }
        }
    }
}
