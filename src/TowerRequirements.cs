/*
 * Component whose Start and Update are empty, so attaching it does nothing.
 */
using UnityEngine;

public class TowerRequirements : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
