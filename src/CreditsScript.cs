using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Credits screen; any held key returns to the intro scene.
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
        // anyKey fires on the first frame a key is held, including one still held from the
        // previous scene.
        if(Input.anyKey) {
            SceneManager.LoadScene("IntroScene");
        }
    }
}
