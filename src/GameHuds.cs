using UnityEngine;

/// <summary>
/// The level's end panels.
/// </summary>
public class GameHuds : MonoBehaviour {

	public GameObject winPanel;
	public GameObject loosePanel;

	public void onWin () {
		winPanel.SetActive(true);
	}

	public void onLoose () {
		loosePanel.SetActive(true);
	}
}
