using UnityEngine;

/// <summary>
/// Persistent singleton for the music object; GameControl sets its AudioSource's volume per scene.
/// </summary>
public class soundobject : MonoBehaviour {

    public static soundobject soundob;

	void Awake () {
        // First instance survives scene loads; later copies are destroyed.
        if (soundob == null)
        {
            DontDestroyOnLoad(gameObject);
            soundob = this;
        }
        else if (soundob != this)
        {
            Destroy(gameObject);
        }
    }
}
