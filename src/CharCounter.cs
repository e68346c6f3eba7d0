using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A label with the stored count of one troop. BuyCharMiniStore sets setChars after a purchase,
/// and the next frame the label reads the count again.
/// </summary>
public class CharCounter : MonoBehaviour {

	public string charName;
	public bool setChars;

	void Update () {
		if(setChars){
			GetComponent<Text>().text = "" + SQLiteQueriesClass.getCantChars(charName);
			setChars = false;
		}
	}
}
