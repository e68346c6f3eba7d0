/*
 * On start, passes the assigned UI label's text to SQLiteQueriesClass.insertaVersion.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionDB : MonoBehaviour {
	
	public UnityEngine.UI.Text version;

	void Start () {
		SQLiteQueriesClass.insertaVersion (version.text);
	}

	void Update () {
	}
} 
