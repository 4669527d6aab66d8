// The host's part: builds each scene's objects with the values that the editor's scenes would hold.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each method builds one scene by creating GameObjects and filling their components' public
/// fields. The host calls it inside Load with Awake held back, so every field set here is in place
/// before any Awake or Start of the scene runs.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Clearing lets Register run again on each Begin without duplicate entries. A scene's
        // position in the list is its build index, and SceneManager.LoadScene looks scenes up by
        // the names given here.
        Host.scenes.Clear();
        Host.scenes.Add(("IntroScene", Intro));
        Host.scenes.Add(("mazelevel", Maze));
        Host.scenes.Add(("narrative", Narrative));
        Host.scenes.Add(("credits", Credits));
    }

    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        // The tag is set in the initializer, before SetActive can wake the object.
        GameObject g = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            g.transform.SetParent(parent);
        }
        // An object made inactive gets no Awake until something activates it, since SetActive is
        // what calls Host.Wake.
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    // A hidden panel with its text, named after the panel.
    static GameObject Panel(string name, Transform parent, out Text text)
    {
        GameObject panel = Make(name, parent, false);
        // The text is named by swapping "panel" for "text", so "messagepanel" holds "messagetext".
        // As a child of the hidden panel, it is not reported until the panel is shown.
        text = Label(name.Replace("panel", "text"), panel.transform);
        return panel;
    }

    static Button Button(string name, Transform parent, UnityAction click)
    {
        // Program's click command finds this object by its name and invokes this onClick.
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }

    /// <summary>
    /// The clip's name is what the host prints, as "sound music", when an AudioSource plays it.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Intro()
    {
        Make("LocalizationManager").AddComponent<LocalizationManager>();
        GameObject music = Make("soundobject");
        music.AddComponent<AudioSource>().clip = Clip("music");
        music.AddComponent<soundobject>();
        IntroMenuSelection cursor = Make("cursor").AddComponent<IntroMenuSelection>();
        // The cursor's starting position is set before its Awake runs.
        cursor.GetComponent<RectTransform>().anchoredPosition = new Vector2(-190, 225);
        // The label is a child of its button, so the report reads "play: Play" while "click Play"
        // presses the button.
        cursor.playText = Label("play", Button("Play", null, cursor.Play).transform, "Play");
        cursor.creditsText = Label("credits", Button("Credits", null, cursor.Credits).transform, "Credits");
        // The language buttons pass 0 and 1 to ChangeLanguage; the lambdas capture cursor, so they
        // call the component built here.
        Label("English", Button("English", null, () => cursor.ChangeLanguage(0)).transform, "English");
        Label("Turkish", Button("Turkish", null, () => cursor.ChangeLanguage(1)).transform, "Türkçe");
        firstmenumanager first = Make("firstmenumanager").AddComponent<firstmenumanager>();
        // The cursor and firstmenumanager hold the same Text, the one under the Play button.
        first.playtext = cursor.playText;
        Button("letsplay", null, first.letsplay);
    }

    static void Narrative()
    {
        GameObject g = Make("NarrativeManager");
        g.AddComponent<AudioSource>().clip = Clip("story");
        NarrativeManager story = g.AddComponent<NarrativeManager>();
        // narrativelist gets the 22 strings "intro1" to "intro22", in order.
        for (int i = 1; i <= 22; i++)
        {
            story.narrativelist.Add("intro" + i);
        }
        // Each out argument fills the matching text field directly, while the panel goes into its
        // own field.
        story.messagepanel = Panel("messagepanel", null, out story.messagetext);
        story.piratesspeechpanel = Panel("piratesspeechpanel", null, out story.piratesspeechtext);
        story.oldmanspeechpanel = Panel("oldmanspeechpanel", null, out story.oldmanspeechtext);
        story.parrtorspeechpanel = Panel("parrotspeechpanel", null, out story.parrotspeechtext);
        story.oldman = Make("oldman", null, false);
        Button("next", null, story.speaker);
    }

    static void Credits()
    {
        CreditsScript credits = Make("CreditsScript").AddComponent<CreditsScript>();
        // Both labels start empty, so they are not reported until they are given text.
        credits.blurb = Label("blurb", null);
        credits.authors = Label("authors", null);
    }

    static void Maze()
    {
        MineLayer layer = Make("MineLayer").AddComponent<MineLayer>();
        // Host.Prefab takes the mine and its children out of Host.objects, so only copies made
        // from it take part in the scene.
        layer.mine = Host.Prefab(Make("mine").AddComponent<Renderer>()).gameObject;
        // The Respawn and Finish tags are how player finds the start and the castle each frame.
        GameObject start = Make("start", tag: "Respawn");
        start.transform.position = new Vector3(-5.2f, -4.1f, 0);
        GameObject castle = Make("castle", tag: "Finish");
        // The castle sits 15 × 0.65 to the right of the start and 9 × 0.9 above it: (-5.2 + 9.75,
        // -4.1 + 8.1) = (4.55, 4.0).
        castle.transform.position = new Vector3(-5.2f + 15 * 0.65f, -4.1f + 9 * 0.9f, 0);
        GameObject pirate = Make("player", tag: "Player");
        pirate.transform.position = start.transform.position;
        pirate.AddComponent<player>();
        GameControl control = Make("GameControl").AddComponent<GameControl>();
        control.startpoint = start;
        control.finishpoint = castle;
        control.player = pirate;

        // player finds the MenuScript through the "menus" tag.
        GameObject m = Make("MenuScript", tag: "menus");
        m.AddComponent<AudioSource>();
        MenuScript menu = m.AddComponent<MenuScript>();
        menu.midpointspeech = 6;
        menu.lastspeech = 10;
        // speechs gets "castle1" to "castle9", in order, alongside midpointspeech 6 and lastspeech
        // 10.
        for (int i = 1; i <= 9; i++)
        {
            menu.speechs.Add("castle" + i);
        }
        menu.powerloss = Clip("powerloss");
        menu.englishparrot = Clip("englishparrot");
        menu.turkishparrot = Clip("turkishparrot");
        menu.seaclip = Make("seaclip");
        menu.lastcastle = Make("lastcastle", null, false);
        menu.castlestuff = Make("castlestuff", null, false);
        // king is active itself but hidden through its inactive parent, castlestuff; deathking is
        // also inactive on its own.
        menu.king = Make("king", menu.castlestuff.transform);
        menu.deathking = Make("deathking", menu.castlestuff.transform, false);

        menu.firstpanel = Make("firstpanel");
        // The three hidden panels sit under the visible firstpanel, so showing one of them is
        // enough for its text to be reported.
        menu.fmessagepanel = Panel("fmessagepanel", menu.firstpanel.transform, out menu.fmessagetext);
        menu.fpiratesspeechpanel = Panel("fpiratesspeechpanel", menu.firstpanel.transform, out menu.fpiratesspeechtext);
        menu.fparrotssspeechpanel = Panel("fparrotsspeechpanel", menu.firstpanel.transform, out menu.fparrotsspeechtext);
        Button("firstnext", menu.firstpanel.transform, menu.firstspeech);

        menu.castlepanel = Make("castlepanel");
        menu.messagepanel = Panel("messagepanel", menu.castlepanel.transform, out menu.messagetext);
        menu.piratesspeechpanel = Panel("piratesspeechpanel", menu.castlepanel.transform, out menu.piratesspeechtext);
        menu.kingsspeechpanel = Panel("kingsspeechpanel", menu.castlepanel.transform, out menu.kingsspeechtext);
        Button("castlenext", menu.castlepanel.transform, menu.speaker);

        menu.lastpanel = Make("lastpanel");
        menu.lasttext = Label("lasttext", menu.lastpanel.transform);
        menu.gameoverscreen = Make("gameoverscreen");
        menu.scoretext = Label("scoretext", menu.gameoverscreen.transform);
        Button("restart", menu.gameoverscreen.transform, menu.resetfunc);
        // GameControl.control is read when the button is clicked, not while the scene is built.
        Button("tryagain", menu.gameoverscreen.transform, () => GameControl.control.tryagain());

        menu.wordpuzzlebackground = Make("wordpuzzlebackground");
        menu.wordpuzzlepanel = Make("wordpuzzlepanel", null, false);
        Transform puzzle = menu.wordpuzzlepanel.transform;
        GenerateGears gears = Make("GenerateGears", tag: "wordsetter").AddComponent<GenerateGears>();
        gears.messages.Add("message1");
        // The Canvas goes on the puzzle panel itself, which starts hidden.
        gears.canvas = menu.wordpuzzlepanel.AddComponent<Canvas>();
        gears.validText = Label("validText", puzzle);
        Button("valid", puzzle, gears.validButton);
        Button("check", puzzle, () => GameControl.control.checkwords());
        menu.wordpuzzlenext = Button("puzzlenext", puzzle, menu.puzzledone).gameObject;
        menu.wordpuzzlenext.SetActive(false);
        // The gear template is a Button turned 45 degrees about z, with four empty "letter"
        // labels. Host.Prefab then removes it and its labels from the scene, leaving it only as
        // the template in gears.prefab.
        Button gear = Make("gear").AddComponent<Button>();
        gear.transform.Rotate(0, 0, 45);
        for (int i = 1; i <= 4; i++)
        {
            Label("letter", gear.transform);
        }
        gears.prefab = Host.Prefab(gear);
    }
}
