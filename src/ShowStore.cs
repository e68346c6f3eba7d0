/*
 * After storeMove sets the public flag, each frame moves the store panel toward the target at 2000
 * units per second.
 */
using UnityEngine;

public class ShowStore : MonoBehaviour {

	public GameObject store;   
	public bool moveFlag;     
	public GameObject target; 
	// Use this for initialization
	void Start () {

	}
	
	public void storeMove(){
		moveFlag = true;
	}
	// Update is called once per frame
	void Update () {

		if (moveFlag == true) {
			float dist = 2000 * Time.deltaTime;
			store.transform.localPosition = Vector3.MoveTowards(store.transform.localPosition, target.transform.localPosition, dist);
			
			// Only x is compared, so movement ends once the store is at or left of the target's x.
			if(store.transform.localPosition.x <= target.transform.localPosition.x)
			{
				moveFlag = false;
			}
		}
	}
}
