/*
 * Checks the game's opening scenes through Play: the language taken from the system, from menu
 * buttons or from a saved choice, the intro menu's cursor with its Return and click actions, the
 * credits scene, and the story lines that lead into the maze. Launches that share a save folder
 * show what a choice carries over to the next launch.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Localization_gives_each_language_and_the_next_launch_keeps_the_choice()
    {
        string saves = Directory.CreateTempSubdirectory().FullName;
        Play.Launch(SystemLanguage.Turkish, saves);
        LocalizationManager text = LocalizationManager.locman;
        // A Turkish system language on a new save starts in Turkish with whichlanguage at 1.
        // Switching to English sets it to 0, and Spanish leaves it at 0.
        Assert.Equal(("Oyna", 1), (text.GetLocalizedValue("play"), text.whichlanguage));
        text.switchenglish();
        Assert.Equal(("Play", 0), (text.GetLocalizedValue("play"), text.whichlanguage));
        text.switchspanish();
        Assert.Equal(("Jugar", 0), (text.GetLocalizedValue("play"), text.whichlanguage));
        Assert.Equal("Localized text not found", text.GetLocalizedValue("nokey"));
        // Each resource file's keys are joined in order, and removing duplicates leaves one
        // string, so all three files list the same keys in the same order.
        Assert.Single(new[] { "english", "turkish", "spanish" }
            .Select(file => string.Join(",", JsonUtility.FromJson<LocalizationData>(Resources.Load(file).ToString()).items.Select(i => i.key))).Distinct());

        Play.Launch(SystemLanguage.Turkish, saves);
        // On the Linux player, the Spanish choice saved by the first launch wins over the Turkish
        // system language.
        Assert.Equal("Jugar", LocalizationManager.locman.GetLocalizedValue("play"));
        Application.platform = RuntimePlatform.Android;
        // Reloading on Android, and on WebGL, follows the system language instead, giving Turkish
        // and then English.
        LocalizationManager.locman.LoadLocalizedText();
        Assert.Equal("Oyna", LocalizationManager.locman.GetLocalizedValue("play"));
        Application.platform = RuntimePlatform.WebGLPlayer;
        Application.systemLanguage = SystemLanguage.English;
        LocalizationManager.locman.LoadLocalizedText();
        Assert.Equal("Play", LocalizationManager.locman.GetLocalizedValue("play"));
    }

    [Fact]
    public void Intro_menu_moves_its_cursor_and_opens_what_it_points_at()
    {
        Play.Launch();
        IntroMenuSelection menu = Object.FindObjectOfType<IntroMenuSelection>();
        RectTransform cursor = menu.GetComponent<RectTransform>();
        Play.Run("key UpArrow");
        Assert.Equal(new Vector2(0, 55), cursor.anchoredPosition);
        // Return with the cursor at (0, 55) relabels the menu in Turkish.
        Assert.Contains("play: Oyna", Play.Run("key Return"));
        Play.Run("key DownArrow", "key DownArrow");
        Assert.Equal(new Vector2(-190, 145), cursor.anchoredPosition);
        Play.Run("key UpArrow", "key UpArrow", "key UpArrow");
        Assert.Equal(new Vector2(-190, 55), cursor.anchoredPosition);
        Assert.Contains("credits: Credits", Play.Run("key Return"));
        Assert.Contains("play: Oyna", Play.Run("click Turkish"));
        Assert.Contains("play: Play", Play.Run("click English"));
        LocalizationManager.locman.switchspanish();
        // ChangeLanguage(2) reads the play label again from the Spanish table chosen above.
        menu.ChangeLanguage(2);
        Assert.Equal("Jugar", menu.playText.text);
        Assert.Contains("scene narrative", Play.Run("key DownArrow", "key DownArrow", "key Return"));

        Play.Launch();
        Assert.Contains("scene credits", Play.Run("key DownArrow", "key Return"));
        Play.Launch();
        Assert.Contains("scene credits", Play.Run("click Credits"));
        Play.Launch();
        Assert.Contains("scene narrative", Play.Run("click Play"));
    }

    [Fact]
    public void First_launch_menu_shows_the_localized_play_label_and_starts_the_story()
    {
        Assert.Contains("play: Oyna", Play.Launch(SystemLanguage.Turkish));
        Assert.Contains("scene narrative", Play.Run("click letsplay"));
    }

    [Fact]
    public void Credits_show_their_text_stay_while_the_opening_key_is_held_and_close_on_a_key()
    {
        Play.Launch(SystemLanguage.Turkish);
        // Holding Return, the key that opened the credits, for ten frames shows their text without
        // going back to the intro, while a new Space press does go back.
        string credits = Play.Run("key DownArrow", "hold Return 10");
        Assert.Contains("scene credits", credits);
        Assert.Contains("blurb: Bir korsan", credits);
        Assert.Contains("authors: Oyunun", credits);
        Assert.DoesNotContain("IntroScene", credits);
        Assert.Contains("scene IntroScene", Play.Run("key Space"));
    }

    [Fact]
    public void Story_tells_each_line_on_its_speakers_panel_then_opens_the_maze()
    {
        Play.Launch();
        Play.Run("click Play");
        GameObject oldman = Object.FindObjectOfType<NarrativeManager>().oldman;
        // One letter per story line names its speaker, mapped through "mpor" to a panel: m
        // message, p pirate, o old man, r parrot.
        string speakers = "mmppprmoopoopooooomprm";
        for (int i = 0; i < 22; i++)
        {
            string line = Play.Run("click next");
            string panel = new[] { "messagetext", "piratesspeechtext", "oldmanspeechtext", "parrotspeechtext" }["mpor".IndexOf(speakers[i])];
            Assert.StartsWith(panel + ": ", line);
            Assert.DoesNotContain("not found", line);
            Assert.Equal(i >= 7, oldman.activeSelf);
            Assert.Equal(i == 19, line.Contains("sound story"));
        }
        Assert.Contains("scene mazelevel", Play.Run("click next"));
    }
}
