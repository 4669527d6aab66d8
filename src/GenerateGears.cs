/*
 * Builds a word puzzle from gear buttons on a canvas. Each gear carries two letters of a localized
 * message plus two random filler letters, starts at a random quarter-turn, and turns 90 degrees
 * per click. settingmesage picks a random message key, looks it up through LocalizationManager and
 * lays the gears out in rows. isSolutionValid then checks every gear's rotation. GameControl
 * reaches both methods through the "wordsetter" tag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GenerateGears : MonoBehaviour
{

    public Button prefab;
    public Canvas canvas;
    public Text validText;

    string message = "THE KING IS AN EVIL WIZARD WHO WILL EAT YOU! RUN! SAVE YOURSELF!";
    string message2 = "KRAL BiR KEDi! O SiZE YiYECEK! KOŞMAK! KENDiNi KURTAR!";
    string englishChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ! ";
    string turkChars = "ABCÇDEFGĞHIiJKLMNOÖPRSŞTUÜVYZ! ";
    List<GameObject> gears = new List<GameObject>();

    public List<string> messages = new List<string>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void settingmesage()
    {
        int i = Random.Range(0, messages.Count);
        // The filler alphabet is englishChars whatever language is active. The row width is
        // Screen.width, compared against anchored x positions.
        CreateMessageInGears(englishChars, LocalizationManager.locman.GetLocalizedValue(messages[i]), new Vector2(60, -60), Screen.width);
    }


    public void CreateMessageInGears(string language, string message, Vector2 start, float endOfScreen)
    {
        float width = start.x;
        float height = start.y;
        // Consumes two characters per gear; an odd length is padded with a space so the final
        // character gets a gear too.
        if (message.Length % 2 == 1)
        {
            message += " ";
        }
        // Layout example with start (60,-60) and a width of 300: gears go at x 60, 180 and 300.
        // Then width becomes 420, which is past 300, so the next row starts at x 60, y -180.
        while (message.Length > 1)
        {
            CreateGear(new Vector2(width, height), message.Substring(0, 1), message.Substring(1, 1), language);
            message = message.Substring(2);
            width += 120;
            if (width > endOfScreen)
            {
                width = start.x;
                height -= 120;
            }
        }
    }

    public void CreateGear(Vector2 location, string firstLetter, string secondLetter, string language)
    {
        // The spawn position is overwritten once the gear is parented and its anchoredPosition is
        // set.
        Button obj = Instantiate(prefab, new Vector2(60, 60), prefab.transform.rotation);
        obj.transform.SetParent(canvas.transform);
        obj.transform.GetComponent<RectTransform>().anchoredPosition = location;
        gears.Add(obj.gameObject);
        // A click turns the gear a quarter turn.
        obj.onClick.AddListener(() => obj.transform.Rotate(0, 0, 90));
        // Needs at least four Text children in the prefab, used in the order
        // GetComponentsInChildren returns them.
        Text[] components = obj.GetComponentsInChildren<Text>();
        components[0].text = firstLetter;
        components[1].text = secondLetter;
        // The integer Random.Range excludes 26, so indexes run 0 to 25 and the last two characters
        // of englishChars are never picked.
        components[2].text = language.Substring(Random.Range(0, 26), 1);
        components[3].text = language.Substring(Random.Range(0, 26), 1);
        // Starts at a random value from 0 to 11, so the gear gets between 1 and 12 quarter turns.
        for (int i = Random.Range(0, 12); i < 12; i++)
        {
            obj.transform.Rotate(0, 0, 90);
        }
        //if text goes sideways rotate it to stay upright
        for (int i = 0; i < 4; i++)
        {
            // Child texts inherit the gear's rotation, so their world rotation is reset after the
            // turns.
            components[i].transform.rotation = Quaternion.identity;
        }
    }

    public bool isSolutionValid()
    {
        bool ret = true;
        foreach (GameObject g in gears)
        {
            RectTransform gear = g.transform.GetComponent<RectTransform>();
            // A gear counts as solved only when its z angle is within 1 degree of 135. One gear
            // off makes the result false, and an empty gear list gives true.
            float rz = Mathf.Abs(gear.localEulerAngles.z);
            if (Mathf.Abs(rz - 135) > 1)
            {
                ret = false;
            }
        }
        return ret;
    }

    public void validButton()
    {
        if (isSolutionValid())
        {
            // These strings are set directly rather than looked up through LocalizationManager.
            validText.text = "Correct solution";
        }
        else
        {
            validText.text = "Incorrect solution";
        }
    }
}
