/*
 * Steps the intro story one line per speaker call. narrativecount chooses which of four panels
 * (message, pirate, old man, parrot) is shown and which key from narrativelist is looked up, then
 * advances by one. Indexes 0 to 21 each map to a panel, so narrativelist needs 22 keys. Once the
 * count reaches 22, the next call loads the "mazelevel" scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NarrativeManager : MonoBehaviour {

    public GameObject piratesspeechpanel;
    public GameObject oldmanspeechpanel;

    public Text piratesspeechtext;
    public Text oldmanspeechtext;

    public GameObject parrtorspeechpanel;
    public GameObject messagepanel;

    public Text parrotspeechtext;
    public Text messagetext;

    public GameObject oldman;

    public List<string> narrativelist = new List<string>();
    public int narrativecount;

    public AudioSource narrativeaudio;

    // Use this for initialization
    void Start () {
        narrativeaudio = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    // true is pirate false is king, message panel for last
    public void speaker()
    {
        // Message panel at 0, 1, 6, 18 and 21.
        if(narrativecount==0 || narrativecount == 1 || narrativecount == 6
            || narrativecount == 18 || narrativecount == 21)
        {
            messagepanel.SetActive(true);
            parrtorspeechpanel.SetActive(false);
            oldmanspeechpanel.SetActive(false);
            piratesspeechpanel.SetActive(false);
            messagetext.text = LocalizationManager.locman.GetLocalizedValue(narrativelist[narrativecount]);
            narrativecount++;
        }
        else if(narrativecount ==2 || narrativecount == 3 || narrativecount == 4 || narrativecount == 9
            || narrativecount==12 || narrativecount == 19)
        {
            if(narrativecount == 19)
            {
                // The narrative sound plays only when the pirate line at step 19 is shown.
                narrativeaudio.Play();
            }
            messagepanel.SetActive(false);
            parrtorspeechpanel.SetActive(false);
            oldmanspeechpanel.SetActive(false);
            piratesspeechpanel.SetActive(true);
            piratesspeechtext.text = LocalizationManager.locman.GetLocalizedValue(narrativelist[narrativecount]);
            narrativecount++;
        }
        else if(narrativecount == 7 || narrativecount == 8 || narrativecount == 10
            || narrativecount == 11 || narrativecount>=13 && narrativecount <=17)
        {
            if(narrativecount ==7)
            {
                // The old man first appears with his first line, at step 7.
                oldman.SetActive(true);
            }
            messagepanel.SetActive(false);
            parrtorspeechpanel.SetActive(false);
            oldmanspeechpanel.SetActive(true);
            piratesspeechpanel.SetActive(false);
            oldmanspeechtext.text = LocalizationManager.locman.GetLocalizedValue(narrativelist[narrativecount]);
            narrativecount++;
        }
        else if(narrativecount==5 || narrativecount == 20)
        {
            messagepanel.SetActive(false);
            parrtorspeechpanel.SetActive(true);
            oldmanspeechpanel.SetActive(false);
            piratesspeechpanel.SetActive(false);
            parrotspeechtext.text = LocalizationManager.locman.GetLocalizedValue(narrativelist[narrativecount]);
            narrativecount++;
        }
        else
        {
            // Reached at 22 or above, after every scripted line has been shown.
            narrativecount++;
            SceneManager.LoadScene("mazelevel");
        }
    }
}
