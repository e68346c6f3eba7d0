/*
 * Holds three integers and a flag; Start and Update do nothing.
 */
using UnityEngine;

public class OrnamentSize : MonoBehaviour {

	public int sx, sy, freeRow;
	
	public bool block;

	void Start () {
		
	}
	
	void Update () {
	
	}
}
