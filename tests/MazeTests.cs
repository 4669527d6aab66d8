/*
 * Plays the maze level end to end through the Play helpers, which launch the game, feed it typed
 * commands and return the text log that results, with lines such as "name: text", "sound x",
 * "scene x" and "player x y". Each test starts from a new launch and reaches its starting point
 * with ToMaze, ToField or ToCastle. It then checks both the log and the live objects it finds
 * through GameControl.control, tags and Host.objects. Cells sit on a 16 by 10 grid, at x = -5.2 +
 * 0.65·column and y = -4.1 + 0.9·row.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MazeTests
{
    /// <summary>
    /// Looked up by tag on every access rather than cached, so each test sees the menu object of
    /// its own launch.
    /// </summary>
    static MenuScript Menu => GameObject.FindGameObjectWithTag("menus").GetComponent<MenuScript>();

    [Fact]
    public void Level_start_hides_a_whole_field_with_a_route_and_plays_the_landing_dialogue()
    {
        Assert.Contains("fmessagetext: The pirate reaches the edge of the field.", Play.ToMaze());
        List<GameObject> mines = GameControl.control.mines.Where(m => m != null).ToList();
        Assert.Equal(0.1f, soundobject.soundob.GetComponent<AudioSource>().volume);
        Assert.Equal((GameObject.FindGameObjectWithTag("wordsetter"), Menu.gameObject), (GameControl.control.wordsetter, GameControl.control.menus));
        Assert.All(mines, m => Assert.False(m.GetComponent<Renderer>().enabled));
        // Every mine stands on one of the 16 columns, 0.65 apart from -5.2.
        Assert.All(mines, m => Assert.InRange((m.transform.position.x + 5.2f) / 0.65f % 1, -0.01f, 0.01f));
        // A breadth-first search over mine-free cells must reach the far corner (15, 9) from the
        // start (0, 0), so this field leaves a route to the castle.
        Assert.True(Play.Reach((0, 0)).ContainsKey((15, 9)));

        Assert.Contains("fpiratesspeechtext: The castle is on the other side.", Play.Run("click firstnext"));
        Assert.Contains("fparrotsspeechtext: Squawk! Careful where you step!", Play.Run("click firstnext"));
        // Until the third landing line is dismissed, held arrow keys neither move the pirate nor
        // log anything.
        Assert.Equal("", Play.Run("hold RightArrow 2"));
        Play.Run("click firstnext");
        // Two frames of RightArrow move the pirate from -5.20, the x of column 0, to -5.10, which
        // is 0.05 per frame, while y stays at row 0's -4.10.
        Assert.Equal("player -5.10 -4.10\n", Play.Run("hold RightArrow 2"));
    }

    [Fact]
    public void A_mine_sends_the_player_back_until_the_castle_opens_its_dialogue()
    {
        Play.ToField();
        // HitMine walks beside a reachable mine and presses toward it, so the log holds the boom
        // message and then the reset position on cell (0, 0).
        string boom = Play.HitMine();
        Assert.Contains("scoretext: Boom! You stepped on a mine.", boom);
        Assert.EndsWith("player -5.20 -4.10\n", boom);
        Play.Run("click tryagain");
        Assert.False(Menu.gameoverscreen.activeSelf);
        string castle = Play.Walk((0, 0), (15, 9));
        Assert.Contains("piratesspeechtext: King, I need a ship to get home.", castle);
        Assert.True(Menu.castlestuff.activeSelf);
    }

    [Fact]
    public void Castle_dialogue_goes_between_pirate_king_and_narrator_up_to_the_puzzle()
    {
        Play.ToCastle();
        string[] lines = Enumerable.Range(0, 6).Select(_ => Play.Run("click castlenext")).ToArray();
        Assert.Equal("kingsspeechtext: A ship? First prove your wits.\n", lines[0]);
        Assert.Equal("piratesspeechtext: Tell me what to do.\n", lines[1]);
        Assert.Equal("kingsspeechtext: Wait... the lights are going out!\n", lines[2]);
        Assert.Equal("messagetext: The castle goes dark. A note falls at the pirate's feet.\nsound powerloss\n", lines[3]);
        Assert.Equal("kingsspeechtext: Turn my gears, pirate, and read them.\n", lines[4]);
        // The sixth press ends the dialogue: the castle panel hides and the log opens with the
        // first gear's turn.
        Assert.StartsWith("gear(Clone) 1: turned ", lines[5]);
        Assert.False(Menu.castlepanel.activeSelf);
    }

    [Fact]
    public void Gear_puzzle_turns_its_gears_and_goes_on_only_when_every_gear_stands_right()
    {
        Play.ToCastle(SystemLanguage.Turkish);
        Play.Repeat("click castlenext", 6);
        // Each gear's first two Text children, joined gear by gear, spell the message, and its
        // third and fourth form a pair of capital letters.
        List<GameObject> gears = Host.objects.Where(g => g.name == "gear(Clone)").ToList();
        List<Text[]> letters = gears.Select(g => g.GetComponentsInChildren<Text>()).ToList();
        string message = "KRAL BiR KEDi! O SiZE YiYECEK! KOŞMAK! KENDiNi KURTAR!";
        Assert.Equal(message, string.Concat(letters.Select(g => g[0].text + g[1].text)));
        Assert.All(letters, g => Assert.Matches("^[A-Z]{2}$", g[2].text + g[3].text));
        Transform first = gears[0].transform;
        float angle = first.localEulerAngles.z;
        Play.Run("click gear(Clone) 1");
        // One click adds a quarter turn and wraps at 360, so a gear at 270 goes to 0.
        Assert.Equal((angle + 90) % 360, first.localEulerAngles.z);

        // TurnAll clicks a gear at most four times, which reaches any of its four positions; 225
        // is a quarter turn past 135, so the check fails and the next button stays hidden.
        Play.TurnAll(225);
        Assert.Contains("validText: Incorrect solution", Play.Run("click valid", "click check"));
        Assert.False(Menu.wordpuzzlenext.activeSelf);
        Play.TurnAll(135);
        Assert.Contains("validText: Correct solution", Play.Run("click valid", "click check"));
        string after = Play.Run("click puzzlenext");
        Assert.Contains("kingsspeechtext: Hayır! Sırrımı okudun!", after);
        Assert.Equal((false, false, true), (Menu.wordpuzzlepanel.activeSelf, Menu.king.activeSelf, Menu.deathking.activeSelf));
        Assert.Contains("piratesspeechtext: Büyün bozuldu, büyücü.", Play.Run("click castlenext"));
        Assert.Contains("messagetext: Büyücü kral düşer.", Play.Run("click castlenext"));
        Play.Run("click castlenext");
        Assert.False(Menu.castlepanel.activeSelf);
        Assert.True(GameObject.FindGameObjectWithTag("Player").GetComponent<player>().minelevel);
    }

    [Fact]
    public void Way_back_ends_with_the_last_scene_and_the_numeric_score()
    {
        Play.ToCastle();
        Play.Repeat("click castlenext", 6);
        Play.TurnAll(135);
        Play.Run("click check", "click puzzlenext", "click castlenext", "click castlenext", "click castlenext");
        Assert.Contains("fmessagetext: The pirate is back at the shore.", Play.Walk((15, 9), (0, 0)));
        Assert.Equal("fpiratesspeechtext: A ship! The king's ship is free.\n", Play.Run("click firstnext"));
        Assert.Equal("fpiratesspeechtext: Parrot, we are going home!\n", Play.Run("click firstnext"));
        Assert.Equal("fmessagetext: They sail away from the island.\n", Play.Run("click firstnext"));
        Assert.Equal("fmessagetext: The castle grows small behind them.\n", Play.Run("click firstnext"));
        Play.Run("click firstnext");
        Assert.Equal((false, true), (Menu.seaclip.activeSelf, Menu.lastcastle.activeSelf));
        Assert.Equal("lasttext: Home at last. The end.\nsound englishparrot\n", Play.Run("wait 2.1"));
        // The score counts down from 1000000, so six digits starting with 9999 cover 999900 to
        // 999999, a loss of 1 to 100 points.
        Assert.Matches("^scoretext: 9999[0-9]{2}\n$", Play.Run("wait 2"));
    }

    [Fact]
    public void Timer_counts_maze_seconds_and_sorted_scores_come_back_at_the_next_launch()
    {
        string saves = Directory.CreateTempSubdirectory().FullName;
        Play.ToField(saves: saves);
        GameControl control = GameControl.control;
        float start = control.timepass;
        Play.Run("wait 3");
        Assert.InRange(control.timepass - start, 2.95f, 3.05f);
        Play.HitMine();
        int score = control.score;
        // Three waited seconds cost at least 3 points and the run may lose up to 60, so four
        // seconds would give 999996.
        Assert.InRange(score, 1000000 - 60, 1000000 - 3);
        Assert.Contains("scene mazelevel", Play.Run("click restart"));
        Assert.All(control.mines.Where(m => m != null), m => Assert.False(m.GetComponent<Renderer>().enabled));
        // Restarting reloads mazelevel but keeps the same GameControl, whose high scores list the
        // new score before 1000000, lowest first.
        Assert.Same(control, GameControl.control);
        Assert.Equal(new[] { score, 1000000 }, control.highscores);

        Play.ToMaze(saves: saves);
        Assert.Equal(new[] { score, 1000000 }, GameControl.control.highscores);
        // A save that is not JSON gives the next launch an empty list instead of a failure.
        File.WriteAllText(Path.Combine(saves, "gameInfo.dat"), "not JSON");
        Play.ToMaze(saves: saves);
        Assert.Empty(GameControl.control.highscores);
    }
}
