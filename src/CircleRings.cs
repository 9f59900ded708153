/*
 * Picks one of four colours at start and sets the ring's point value to match, from 150 for red up
 * to 300 for cyan.
 */
using UnityEngine;

public class CircleRings : MonoBehaviour {

    [HideInInspector]
    public int RingPointsCounter = 0;

    void Start()
    {
        // The integer overload excludes the upper bound, so x is 0 to 3 and exactly one branch
        // runs.
        int x = Random.Range(0, 4);
        if (x == 0)
        {
            GetComponent<MeshRenderer>().materials[0].color = Color.red;
            RingPointsCounter = 150;
        }
        else if (x == 1)
        {
            GetComponent<MeshRenderer>().materials[0].color = Color.green;
            RingPointsCounter = 200;
        }
        else if (x == 2)
        {
            GetComponent<MeshRenderer>().materials[0].color = Color.blue;
            RingPointsCounter = 250;
        }
        else if (x == 3)
        {
            GetComponent<MeshRenderer>().materials[0].color = Color.cyan;
            RingPointsCounter = 300;
        }
    }
}
