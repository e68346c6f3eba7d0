/*
 * Buys characters of one kind for coins kept in PlayerPrefs under "totalcoins", with prices and
 * ownership in SQLite. Start and updateStatus show the label, and compra spends cant*costo coins,
 * records the purchase, swaps this button for its image and updates the panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class BuyCharMiniStore : MonoBehaviour {
	public int cant;
	public string charName;
	public Transform img;
	public Transform button;
	public Transform charsMine;
	public Transform charsMine2;
	public Text texto;
	int coinsTotal;
	public int costo=1;
	// Use this for initialization
	void Start () {
		costo=SQLiteQueriesClass.getCostoChar(charName);
		// The label shows costo times getCantChars: costo 50 and 2 gives "100".
		texto.text=""+(costo*SQLiteQueriesClass.getCantChars(charName));
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void updateStatus()
	{
		costo=SQLiteQueriesClass.getCostoChar(charName);
		texto.text=""+(costo*SQLiteQueriesClass.getCantChars(charName));
	}
	public void compra()
	{
		coinsTotal=PlayerPrefs.GetInt("totalcoins");
		// With too few coins nothing changes.
		if(coinsTotal>=(cant*costo))
		{
			coinsTotal=coinsTotal-(cant*costo);
			PlayerPrefs.SetInt("totalcoins", coinsTotal);
			SQLiteQueriesClass.setChar(charName,cant);
			img.gameObject.SetActive(true);
			// With this button now inactive, GetComponentsInChildren, which skips inactive objects
			// by default, leaves it out of the count below.
			transform.gameObject.SetActive(false);
			// Play opens only when no other buy button of the panel is still showing.
			button.GetComponent<RunLevel>().runGame=transform.parent.parent.parent.GetComponentsInChildren<BuyCharMiniStore>().Length==0;
			charsMine.GetComponent<CharCounter>().setChars=true;
			charsMine2.GetComponent<CharCounter>().setChars=true;
		}
	}
	public void compra1()
	{
		
	}
}
