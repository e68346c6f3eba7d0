using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

/// <summary>
/// Adds each power-up count from the database to its label.
/// </summary>
public class Store : MonoBehaviour {

	public Text Freeze;
	public Text DestroyBlock;
	public Text Swap;
	public Text Comodin;
	public Text Reverse;
	public Text SlowM;

	// Use this for initialization
	void Start () {
		// The label's own text is kept as a prefix, so "Freeze" with a count of 3 shows "Freeze
		// 3".
		Freeze.text = Freeze.text + " " +SQLiteQueriesClass.getPower ("Freeze");
		// The database keys differ from the field names here: "Destroy" and "Slow".
		DestroyBlock.text = DestroyBlock.text + " " + SQLiteQueriesClass.getPower ("Destroy");
		Swap.text = Swap.text +" "+ SQLiteQueriesClass.getPower ("Swap");
        Reverse.text = Reverse.text + " " + SQLiteQueriesClass.getPower("Reverse");
        SlowM.text = SlowM.text + " " + SQLiteQueriesClass.getPower("Slow");
        Comodin.text = Comodin.text + " " + SQLiteQueriesClass.getPower("Comodin");
    }

	//metodo utilizado para actualizar contadores al ver tienda
	public void restartCounters() {
		// Each call keeps only the label's own first word and puts the current count after it.
		Freeze.text = Freeze.text.Split(' ')[0] + " " +SQLiteQueriesClass.getPower ("Freeze");
		DestroyBlock.text = DestroyBlock.text.Split(' ')[0] + " " +SQLiteQueriesClass.getPower ("Destroy");
		Swap.text = Swap.text.Split(' ')[0] + " "+SQLiteQueriesClass.getPower ("Swap");
		Reverse.text = Reverse.text.Split(' ')[0] + " "+SQLiteQueriesClass.getPower ("Reverse");
        SlowM.text = SlowM.text.Split(' ')[0] + " " + SQLiteQueriesClass.getPower("Slow");
		Comodin.text = Comodin.text.Split(' ')[0] + " "+SQLiteQueriesClass.getPower ("Comodin");
	}
	
	// Update is called once per frame
	void Update () {

	}
}
