/*
 * Runs the level scene's dialogue and panels through two counters, each call showing one step and
 * then advancing. speechcounter drives the castle talk in speaker: it alternates pirate and king
 * lines from speechs, with special steps for the word puzzle, a message with the power-loss sound,
 * and the ending. firstcounter drives firstspeech through the landing talk, the hand-off to the
 * mine level and the finale. Scores and reloads go through GameControl.control.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MenuScript : MonoBehaviour {

    public GameObject gameoverscreen;
    public GameObject castlepanel;
    public GameObject castlestuff;

    public GameObject firstpanel;
    public GameObject lastpanel;

    public int midpointspeech;
    public int lastspeech;

    public Text scoretext;
    public GameObject piratesspeechpanel;
    public GameObject kingsspeechpanel;
    public Text piratesspeechtext;
    public Text kingsspeechtext;
    public List<string> speechs = new List<string>();
    public int speechcounter;

    public GameObject messagepanel;
    public Text messagetext;

    public GameObject wordpuzzlepanel;
    public GameObject wordpuzzlebackground;
    public GameObject player;

    public GameObject fpiratesspeechpanel;
    public GameObject fparrotssspeechpanel;
    public Text fpiratesspeechtext;
    public Text fparrotsspeechtext;

    
    public GameObject fmessagepanel;
    public Text fmessagetext;

    public GameObject lastcastle;
    public Text lasttext;

    public int firstcounter;

    public GameObject wordpuzzlenext;

    public GameObject king;
    public GameObject deathking;

    public AudioSource lastaudio;
    public AudioClip turkishparrot;
    public AudioClip englishparrot;
    public AudioClip powerloss;
    public GameObject seaclip;

    // Use this for initialization
    void Awake () {
        
    }
   
	// Use this for initialization
	void Start () {
        // Start hides every panel, then opens the first panel and shows step 0 of firstspeech.
        lastaudio = GetComponent<AudioSource>();
        player = GameObject.FindGameObjectWithTag("Player");

        Closeallmenus();
        firstpanel.SetActive(true);
        firstspeech();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Leaves castlestuff and the speech panels alone; GameControl.tryagain also calls this.
    /// </summary>
    public void Closeallmenus()
    {
        gameoverscreen.SetActive(false);
        castlepanel.SetActive(false);
        lastpanel.SetActive(false);
        wordpuzzlebackground.SetActive(false);
        firstpanel.SetActive(false);
    }

    public void GameOvermethod()
    {
        gameoverscreen.SetActive(true);
        // Records the score, but shows the localized "gameover" text here instead of the number
        // that lastsceene shows.
        GameControl.control.gameovercalculation();
        scoretext.text = LocalizationManager.locman.GetLocalizedValue("gameover");
    }

    public void resetfunc()
    {
        GameControl.control.restart();
    }

    public void castlescene()
    {
        Debug.Log("castlepanelandstuff " + castlepanel + " " + castlestuff);
        castlepanel.SetActive(true);
        castlestuff.SetActive(true);
        speaker();

    }

    public void lastscene()
    {
        firstpanel.SetActive(true);
        firstspeech();
        
    }

    public void wordpuzzlescene()
    {
        castlepanel.SetActive(false);
        castlestuff.SetActive(false);
        wordpuzzlepanel.SetActive(true);
        wordpuzzlebackground.SetActive(true);
        // Goes through GameControl.wordlevelset to GenerateGears.settingmesage, which builds the
        // gears.
        GameControl.control.wordlevelset();
    }

    /// <summary>
    /// Swaps the king for deathking and resumes the castle dialogue with the next speaker step.
    /// </summary>
    public void puzzledone()
    {
        wordpuzzlepanel.SetActive(false);
        wordpuzzlebackground.SetActive(false);
        king.SetActive(false);
        deathking.SetActive(true);
        castlepanel.SetActive(true);
        castlestuff.SetActive(true);
        speaker();
    }

    public void wpnext()
    {
        wordpuzzlenext.SetActive(true);
    }

    // true is pirate false is king, message panel for last
    public void speaker()
    {

        // The order of the checks matters: if midpointspeech were 4, the puzzle would win over the
        // power-loss message. Example with midpointspeech 3 and lastspeech 8: step 0 is pirate, 1
        // king, 2 pirate, 3 the puzzle, 4 the message with sound, 5 king, 6 pirate, 7
        // "narrative2k", and 8 closes.
        if (speechcounter == midpointspeech)
        {
            wordpuzzlescene();
            speechcounter++;
        }
        else if (speechcounter == 4)
        {
            messagepanel.SetActive(true);
            kingsspeechpanel.SetActive(false);
            piratesspeechpanel.SetActive(false);
            messagetext.text = LocalizationManager.locman.GetLocalizedValue(speechs[speechcounter]);
            speechcounter++;
            lastaudio.clip = powerloss;
            lastaudio.Play();

        }
        else if (speechcounter == lastspeech)
        {
            // The counter is not advanced at lastspeech, so any later call repeats this close.
            Closeallmenus();
            castlestuff.SetActive(false);
            // Calls SetReturn on the player component of the Player-tagged object.
            player.GetComponent<player>().SetReturn();
        }
        else if (speechcounter == lastspeech - 1)
        {
            messagepanel.SetActive(true);
            kingsspeechpanel.SetActive(false);
            piratesspeechpanel.SetActive(false);
            messagetext.text = LocalizationManager.locman.GetLocalizedValue("narrative2k");
            speechcounter++;
        }
        else if (speechcounter % 2 == 0)
        {
            messagepanel.SetActive(false);
            kingsspeechpanel.SetActive(false);
            piratesspeechpanel.SetActive(true);
            piratesspeechtext.text = LocalizationManager.locman.GetLocalizedValue(speechs[speechcounter]);
            speechcounter++;

        }
        else
        {
            messagepanel.SetActive(false);
            kingsspeechpanel.SetActive(true);
            piratesspeechpanel.SetActive(false);
            kingsspeechtext.text = LocalizationManager.locman.GetLocalizedValue(speechs[speechcounter]);
            speechcounter++;
        }
       
    }

    public void firstspeech()
    {
        if (firstcounter == 0)
        {
            fmessagepanel.SetActive(true);
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(false);
            fmessagetext.text = LocalizationManager.locman.GetLocalizedValue("landn1");
            firstcounter++;
        }
        else if (firstcounter == 1)
        {
            fmessagepanel.SetActive(false);
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(true);
            fpiratesspeechtext.text = LocalizationManager.locman.GetLocalizedValue("landpirate1");
            firstcounter++;
        }
        else if (firstcounter == 2)
        {
            fmessagepanel.SetActive(false);
            fparrotssspeechpanel.SetActive(true);
            fpiratesspeechpanel.SetActive(false);
            fparrotsspeechtext.text = LocalizationManager.locman.GetLocalizedValue("landr1");
            firstcounter++;
        }
        else if (firstcounter == 3)
        {
            // Hides the panel and switches the player to the mine level. The counter is raised
            // first, so the next call, made through lastscene, starts the ending lines at step 4.
            firstcounter++;
            firstpanel.SetActive(false);

            player = GameObject.FindGameObjectWithTag("Player");
            player.GetComponent<player>().minelevel = true;
        }
        else if (firstcounter == 4)
        {
            fmessagepanel.SetActive(true);
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(false);
            fmessagetext.text = LocalizationManager.locman.GetLocalizedValue("narrative6k");
            firstcounter++;
        }
        else if (firstcounter == 5)
        {
            fmessagepanel.SetActive(false);
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(true);
            fpiratesspeechtext.text = LocalizationManager.locman.GetLocalizedValue("piratefin1");
            firstcounter++;
        }
        else if (firstcounter == 6)
        {
            fmessagepanel.SetActive(false);
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(true);
            fpiratesspeechtext.text = LocalizationManager.locman.GetLocalizedValue("piratefin2");
            firstcounter++;
        }
        else if (firstcounter == 7)
        {
            fmessagepanel.SetActive(true);
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(false);
            fmessagetext.text = LocalizationManager.locman.GetLocalizedValue("narrative7k");
            firstcounter++;
        }
        else if (firstcounter == 8)
        {
            fmessagepanel.SetActive(true);
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(false);
            fmessagetext.text = LocalizationManager.locman.GetLocalizedValue("narrative8k");
            firstcounter++;
        }
        else
        {
            // Any count of 9 or more closes the menus and starts lastsceene; each further call
            // starts it again.
            Closeallmenus();
            StartCoroutine(lastsceene());
        }
    }

    /// <summary>
    /// Shows the castle, waits 2 s, then shows the final text and plays the parrot clip matching
    /// whichlanguage. After 2 more seconds it shows the game-over screen with the numeric score.
    /// </summary>
    IEnumerator lastsceene()
    {
        seaclip.SetActive(false);
        lastcastle.SetActive(true);
        yield return new WaitForSeconds(2);
        lastpanel.SetActive(true);
        lasttext.text = LocalizationManager.locman.GetLocalizedValue("narrative9k");
        if(LocalizationManager.locman.whichlanguage == 1) {
            lastaudio.clip = turkishparrot;
            lastaudio.Play();
        }
        if (LocalizationManager.locman.whichlanguage == 0)
        {
            lastaudio.clip = englishparrot;
            lastaudio.Play();
        }
        yield return new WaitForSeconds(2);
        gameoverscreen.SetActive(true);
        GameControl.control.gameovercalculation();
        scoretext.text = GameControl.control.score.ToString();
    }

    /// <summary>
    /// After 0.2 s, resets firstcounter to 0 and shows the landing talk from its first line again.
    /// </summary>
    IEnumerator restarter()
    {
        yield return new WaitForSeconds(0.2f);
        Closeallmenus();
        firstpanel.SetActive(true);
        firstcounter = 0;
        firstspeech();
    }
}
