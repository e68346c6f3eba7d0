using UnityEngine;

public class TowerRequirements : MonoBehaviour {

	/// <summary>
	/// Both this constructor and the empty callbacks do nothing.
	/// </summary>
	public TowerRequirements(){}

	void Start () {
	}

	void Update () {
	}
}
