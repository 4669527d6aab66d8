using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scatters random mines on a grid, then clears a random path from the far corner to the origin so
/// a route exists.
/// </summary>
public class MineLayer : MonoBehaviour
{

    public GameObject mine;
    /// <summary>
    /// 16 by 10 cells to match the loops: 16 columns of 0.65 from -5.2 and 10 rows of 0.9 from -4.1.
    /// </summary>
    public GameObject[,] mineField = new GameObject[16, 10];
    
    public float oddsOfMine = 0.4f;
    // Use this for initialization
    void Start()
    {
        int width = 0;
        int height = 0;
        // Float steps accumulate rounding, so the exact column count can vary; indexes past the
        // array would throw.
        for (float x = -5.2f; x < 5.2f; x += 0.65f)
        {
            for (float y = -4.1f; y < 4.5f; y += 0.9f)
            {
                if (Random.Range(0f, 1f) < oddsOfMine)
                {
                    GameObject obj = Instantiate(mine);
                    GameControl.control.mines.Add(obj);
                    obj.transform.position = new Vector3(x, y, 0);
                    mineField[width, height] = obj;
                }
                height++;
            }
            width++;
            height = 0;
        }
        width = 15;
        height = 9;
        while (width > 0 || height > 0)
        {
            // Each pass may step left, down, both or neither; cleared cells may already be empty,
            // and Destroy on null does nothing.
            if (Random.Range(0f, 1f) > 0.5f)
            {
                GameControl.control.mines.Remove(mineField[width, height]);
                Destroy(mineField[width, height]);
                width--;
                // Clamping at 0 keeps the walk moving along the edge until both coordinates reach
                // the origin.
                if (width < 0)
                {
                    width = 0;
                }
            }
            if (Random.Range(0f, 1f) > 0.5f)
            {
                GameControl.control.mines.Remove(mineField[width, height]);
                Destroy(mineField[width, height]);
                height--;
                if (height < 0)
                {
                    height = 0;
                }
            }

        }
        // The loop exits once it reaches (0,0) without clearing it, so the origin cell is cleared
        // here.
        GameControl.control.mines.Remove(mineField[0, 0]);
        Destroy(mineField[0, 0]);
        // Hidden here too: the kept GameControl's Start does not run again when restart reloads
        // the level.
        GameControl.control.checkmines();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
