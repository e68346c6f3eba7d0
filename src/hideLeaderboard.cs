/*
 * Calling move starts sliding the board toward the target's local position at 2000 units per
 * second, and the slide stops once the board's x reaches the target's x.
 */
using UnityEngine;

public class hideLeaderBoard : MonoBehaviour {

    public GameObject tablero;
    private bool moveFlag;

    public GameObject target;
	// Use this for initialization
	void Start () {

	}

    public void move(){

        moveFlag = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (moveFlag)
        {

            // Scaling by deltaTime keeps the slide speed independent of frame rate.
            float increm = 2000 * Time.deltaTime;

            tablero.transform.localPosition = Vector3.MoveTowards(tablero.transform.localPosition, target.transform.localPosition, increm);

            if (tablero.transform.localPosition.x >= target.transform.localPosition.x)
            {
                moveFlag = false;
            }




        }
	
	}
}
