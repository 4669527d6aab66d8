using UnityEngine;

/// <summary>
/// The pirate crossing the hidden mine field: out to the castle, then back to the start point.
/// </summary>
public class player : MonoBehaviour {

    public bool minelevel;
    public float speed = 3;
    // Under half the mines' spacing, so a mine in the next cell is never touched.
    public float reach = 0.3f;
    bool returning;

	// Update is called once per frame
	void Update () {
        if (!minelevel)
        {
            return;
        }
        float step = speed * Time.deltaTime;
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.position += new Vector3(-step, 0, 0);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.position += new Vector3(step, 0, 0);
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            transform.position += new Vector3(0, step, 0);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            transform.position += new Vector3(0, -step, 0);
        }

        // Start and castle are found by tag: the kept GameControl points at the first load's objects.
        GameObject start = GameObject.FindGameObjectWithTag("Respawn");
        GameObject castle = GameObject.FindGameObjectWithTag("Finish");
        MenuScript menus = GameObject.FindGameObjectWithTag("menus").GetComponent<MenuScript>();
        foreach (GameObject mine in GameControl.control.mines)
        {
            if (mine != null && Vector3.Distance(mine.transform.position, transform.position) < reach)
            {
                // The run is lost and this leg begins again; tryagain closes the screen.
                menus.GameOvermethod();
                transform.position = returning ? castle.transform.position : start.transform.position;
                return;
            }
        }
        if (!returning && Vector3.Distance(castle.transform.position, transform.position) < reach)
        {
            minelevel = false;
            menus.castlescene();
        }
        else if (returning && Vector3.Distance(start.transform.position, transform.position) < reach)
        {
            minelevel = false;
            menus.lastscene();
        }
    }

    /// <summary>
    /// The castle dialogue is over: the way back begins.
    /// </summary>
    public void SetReturn()
    {
        returning = true;
        minelevel = true;
    }
}
