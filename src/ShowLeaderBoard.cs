/*
 * After move sets the flag, each frame slides the board toward the target's local position at 2000
 * units per second.
 */
using UnityEngine;

public class ShowLeaderBoard : MonoBehaviour {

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

		if (moveFlag == true) {
			float dist =2000 * Time.deltaTime;
			tablero.transform.localPosition = Vector3.MoveTowards(tablero.transform.localPosition, target.transform.localPosition, dist);
			
			// Only the x value decides the stop: the flag clears once the board sits at or left of
			// the target's x.
			if(tablero.transform.localPosition.x <= target.transform.localPosition.x)
			{
				moveFlag = false;
			}
		}
	}
}
