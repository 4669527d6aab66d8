/*
 * Drives the intro menu by keyboard or by buttons. The arrow keys move a selector through four
 * slots, which Return turns into play, credits, English or Turkish, and the selection wraps at
 * both ends. This component's own RectTransform is the selector that UpdateLocation moves. After a
 * language change, the play and credits labels are read again from LocalizationManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroMenuSelection : MonoBehaviour {

    private LocalizationManager locman;

    public Text playText;
    public Text creditsText;

    int state;
	// Use this for initialization
	void Start () {
        locman = FindObjectOfType<LocalizationManager>();
    }
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.DownArrow)) {
            state++;
            // Wrap example: Down from 3 goes to 4 and then back to 0; Up from 0 goes to -1 and
            // then to 3.
            if(state == 4) {
                state = 0;
            }
            UpdateLocation();
        }
        if(Input.GetKeyDown(KeyCode.UpArrow)) {
            state--;
            if(state == -1) {
                state = 3;
            }
            UpdateLocation();
        }
        if(Input.GetKeyDown(KeyCode.Return)) {
            switch (state) {
                case 0:
                    SceneManager.LoadScene("narrative");
                    break;
                case 1:
                    SceneManager.LoadScene("credits");
                    break;
                case 2:
                    locman.switchenglish();
                    break;
                case 3:
                    locman.switchturkish();
                    break;
                default:
                    break;

            }
            // Runs on every Return, including play and credits, since LoadScene only takes effect
            // later.
            playText.text = locman.GetLocalizedValue("play");
            creditsText.text = locman.GetLocalizedValue("credits");
        }
	}

    public void Play() {
        SceneManager.LoadScene("narrative");
    }

    public void Credits() {
        SceneManager.LoadScene("credits");
    }
    /// <summary>
    /// 0 picks English and 1 picks Turkish; any other value only refreshes the labels.
    /// </summary>
    public void ChangeLanguage(int choice) { 
        switch (choice) {
            case 0: locman.switchenglish();
                break;
                case 1: locman.switchturkish();
                break;
        }
        playText.text = locman.GetLocalizedValue("play");
        creditsText.text = locman.GetLocalizedValue("credits");

    }
    void UpdateLocation() {
        switch (state) {
            case 0: GetComponent<RectTransform>().anchoredPosition = new Vector2(-190, 225);
                break;
            case 1: GetComponent<RectTransform>().anchoredPosition = new Vector2(-190, 145);
                break;
            case 2: GetComponent<RectTransform>().anchoredPosition = new Vector2(-190, 55);
                break;
            case 3: GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 55);
                break;
            default:
                break;
        }
    }
}
