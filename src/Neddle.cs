/*
 * Places a marker at whichever of two pivots is nearer the followed character's spawn point, at
 * the same height, showing that character's portrait and pulsing its scale in a loop with iTween.
 * Navigator switches it on and off and sets extraX so that markers do not overlap.
 */
using UnityEngine;
using System.Collections;

public class Neddle : MonoBehaviour {

	public Transform arrow;
	public Transform portrait;
	
	public Transform targetToFollow;
	public NPC npcToFollow;
	
	public Transform leftPivot, rightPivot;
	
	public bool left, neddleIsOn=true;
	
	public float extraX;
	
	
	void Start () {
		beatCoroutine();
		portrait.GetComponent<Renderer>().material = npcToFollow.portrait;
	}
	
	void Update () {
		
		if(targetToFollow != null){
			// extraX moves the marker inward from either pivot: it is added on the left and
			// subtracted on the right.
			if(Vector3.Distance(leftPivot.position, targetToFollow.position) < Vector3.Distance(rightPivot.position, targetToFollow.position)){
				left = true;
				transform.localPosition = new Vector3(leftPivot.localPosition.x + extraX, targetToFollow.localPosition.y, leftPivot.localPosition.z);
				transform.position = new Vector3(transform.position.x, targetToFollow.position.y, transform.position.z);
				
			}else{
				left = false;
				transform.localPosition = new Vector3(rightPivot.localPosition.x - extraX, targetToFollow.localPosition.y, rightPivot.localPosition.z);
				transform.position = new Vector3(transform.position.x, targetToFollow.position.y, transform.position.z);
			}
		}
	}
	
	
	////public void needle ON
	public void needleOn(){
		arrow.gameObject.SetActive(true);
		portrait.gameObject.SetActive(true);
		
		neddleIsOn = true;
	}
	
	/////public void needle OFF
	public void needleOff(){
		arrow.gameObject.SetActive(false);
		portrait.gameObject.SetActive(false);
		
		neddleIsOn = false;
	}
	
	public void beatCoroutine(){
		Hashtable args = new Hashtable();
		args.Add("amount", new Vector3(0.2f,0.2f,0));
		args.Add("delay", 1f);
		args.Add("looptype",iTween.LoopType.loop);
		args.Add("time", 0.5f);
		iTween.PunchScale(gameObject, args);
	}
	
}
