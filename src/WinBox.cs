/*
 * Tells an NPC's parent to reach the top when the NPC enters this trigger, and plays the win or
 * lose ending once. The executeOnce flag is shared, so whichever ending runs first blocks the
 * other.
 */
using UnityEngine;
using System.Collections;

public class WinBox : MonoBehaviour {

	public Transform[] winSpawnPoints;
	public Transform winFireWorkPrefab;
	public AudioClip winFireworkSound;
	public AudioClip winSound;
	public AudioClip loseSound;

	private bool executeOnce;

	void Start () {
	
	}

	void Update () {
	 
	}

	void OnTriggerEnter(Collider other){
		if(other.tag=="NPC"){
			other.transform.parent.GetComponent<NPC>().reachTop();
		}
	}

	public void winSecuence(){
		if(!executeOnce){
			executeOnce =true;
			AudioSource.PlayClipAtPoint(winSound,transform.position,1);
			StartCoroutine(winSecuenceCorutine(0));
		}
	}

	/// <summary>
	/// Each pass waits one second, spawns one firework at the next spawn point and starts the next
	/// pass, so N points take about N seconds.
	/// </summary>
	IEnumerator winSecuenceCorutine(int spawnCounter){
		yield return new WaitForSeconds(1);
		if(spawnCounter<winSpawnPoints.Length){
			this.gameObject.GetComponent<AudioSource>().Stop();
			AudioSource.PlayClipAtPoint(winFireworkSound,winSpawnPoints[spawnCounter].position,1);
			Instantiate(winFireWorkPrefab, winSpawnPoints[spawnCounter].position, Quaternion.identity);
			StartCoroutine(winSecuenceCorutine(spawnCounter+1));
		}
	}

	public void looseSecuence(){
		if(!executeOnce){
			executeOnce =true;
			this.gameObject.GetComponent<AudioSource>().Stop();
			AudioSource.PlayClipAtPoint(loseSound,transform.position,1);
		}
	}
}
