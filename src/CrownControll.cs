using UnityEngine;

/// <summary>
/// The crown on top of the tower; holds the trigger box that troops reach to win.
/// </summary>
public class CrownControll : MonoBehaviour {

	public Transform winBox;
}
