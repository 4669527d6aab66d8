using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Credits screen; any key pressed returns to the intro scene.
/// </summary>
public class CreditsScript : MonoBehaviour {

    private LocalizationManager locman;
    public Text authors;
    public Text blurb;
	// Use this for initialization
	void Start () {
        locman = FindObjectOfType<LocalizationManager>();
        authors.text = locman.GetLocalizedValue("creditstext2");
        blurb.text = locman.GetLocalizedValue("creditstext1");
    }
	
	// Update is called once per frame
	void Update () {
        // anyKeyDown fires only in the frame a key goes down, so a key still held from the
        // previous scene does not close the credits.
        if(Input.anyKeyDown) {
            SceneManager.LoadScene("IntroScene");
        }
    }
}
