using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu shown at first launch; reads LocalizationManager.locman, so the localization singleton must
/// have woken before Start.
/// </summary>
public class firstmenumanager : MonoBehaviour {

    public Text playtext;
	// Use this for initialization
	void Start () {
        playtext.text = LocalizationManager.locman.GetLocalizedValue("play");
	}
	
    public void letsplay()
    {
        SceneManager.LoadScene("narrative");    
    }
	// Update is called once per frame
	void Update () {
		
	}
}
