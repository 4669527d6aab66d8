/*
 * Keeps one game controller alive across scene loads. It times play in build index 1, turns the
 * elapsed seconds into a score, and stores the sorted scores as JSON in a file under the
 * persistent data path. Other scripts send puzzle checks and menu actions through it: checkwords
 * asks the GenerateGears on the "wordsetter"-tagged object, then tells MenuScript to show its next
 * button. checkmines hides the mines that MineLayer registers in the mines list. timepass is
 * shared by Update, gameovercalculation and restart, and each of the latter two resets it to 0
 * after scoring.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using System.IO;
using System;
using System.Security.Cryptography;

public class GameControl : MonoBehaviour {

    /// <summary>
    /// Shared instance other scripts reach as GameControl.control; set by the first Awake to run.
    /// </summary>
    public static GameControl control;
    public bool visionactive;
    public bool mazelevel;
    public float timepass;
    public int score;

    public GameObject finishpoint;
    public GameObject startpoint;
    public GameObject player;
    public GameObject wordsetter;
    public GameObject menus;

    public List<int> highscores = new List<int>();
    public List<GameObject> mines = new List<GameObject>();

	// Use this for initialization
	void Awake () {

		// The first instance is kept across loads; a later copy is destroyed, though Load still
		// runs on it in this same call.
		if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
        }
        else if (control != this)
        {
            Destroy(gameObject);
        }
        Load();
    }

    void Start()
    {
        // Start runs once per instance, so the kept controller applies these scene settings only
        // for the scene it was first created in.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            // get wordsetter object 
            wordsetter = GameObject.FindGameObjectWithTag("wordsetter");
            menus = GameObject.FindGameObjectWithTag("menus");

            soundobject.soundob.GetComponent<AudioSource>().volume = 0.1f;
            visionactive = true;
            checkmines();
        }
        else
        {
            soundobject.soundob.GetComponent<AudioSource>().volume = 1;
            mazelevel = false;
        }

    }

	// Update is called once per frame
	void Update () {

        if ( mazelevel)
        {

        }
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            // Adds the frame's time, so timepass counts the seconds played.
            timepass += Time.deltaTime;
        }

    }

    public void gameovercalculation()
    {
        // Truncates seconds, then subtracts: 75.8 s gives 1000000 - 75 = 999925, so faster runs
        // score higher. Sort is ascending, so the best score ends up last.
        score = 1000000 - (int) timepass;
        highscores.Add(score);
        highscores.Sort();
        Save();
        timepass = 0;
    }

    public void restart()
    {
        score = 1000000 - (int)timepass;
        highscores.Add(score);
        highscores.Sort();
        Save();
        timepass = 0;
        // Records the score the same way as gameovercalculation, then reloads the active scene by
        // name.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void tryagain()
    {
        // A menus object from an earlier scene load compares equal to null in Unity once
        // destroyed, so the lookup finds the current scene's one.
        if (menus == null)
        {
            menus = GameObject.FindGameObjectWithTag("menus");
        }

        menus.GetComponent<MenuScript>().Closeallmenus();

    }

    public void checkwords()
    {
        wordsetter = GameObject.FindGameObjectWithTag("wordsetter");
        if (wordsetter.GetComponent<GenerateGears>().isSolutionValid())
        {
            if (menus == null)
            {
                menus = GameObject.FindGameObjectWithTag("menus");
            }
            menus.GetComponent<MenuScript>().wpnext();
        }
        

    }

    public void wordlevelset()
    {
        wordsetter = GameObject.FindGameObjectWithTag("wordsetter");
        wordsetter.GetComponent<GenerateGears>().settingmesage();
    }

    public void exitmaze()
    {
        mazelevel = false;
    }

    public void checkmines()
    {
        // Mines whose objects have been destroyed compare equal to null and are skipped.
        for (int i = 0; i < mines.Count; i++)
        {
            if (mines[i] != null)
            {
                mines[i].GetComponent<Renderer>().enabled = false;
            }
        }
    }

    public void Save()
    {
        PlayerData data = new PlayerData();
        data.highscores = highscores;
        // Overwrites the whole file with the current list each time.
        File.WriteAllText(Application.persistentDataPath + "/gameInfo.dat", JsonUtility.ToJson(data));
    }

    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/gameInfo.dat"))
        {
            PlayerData data = null;
            try
            {
                // Malformed JSON leaves data null, so the scores already in memory are kept.
                data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/gameInfo.dat"));
            }
            catch (ArgumentException)
            {
            }
            if (data != null)
            {
                highscores = data.highscores;
            }
        }
    }
}
 
/// <summary>
/// Wrapper object, because JsonUtility serializes an object's fields and not a bare list.
/// </summary>
[Serializable]
class PlayerData 
{ 
    public List<int> highscores = new List<int>();
        
}
