/*
 * Fills a level's requirements panel with up to six character slots. It reads the required
 * characters and counts for Lvl from SQLiteQueriesClass.getRequeriments and compares each with the
 * owned count from SQLiteQueriesClass.getCantChars. Each slot then shows either its play control
 * or a BuyCharMiniStore buy control. All work happens in drawChars, and only while activar is
 * true; drawChars clears activar at the end, so something else must set it again before the next
 * redraw. One to three requirements use the one-slot rows renglon11 to renglon13, and four to six
 * use the two-slot rows renglon21 to renglon23, with a fifth requirement placed in renglon13.
 * After a draw, siJuega is true only if every shown requirement is already met.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RequerimentsScript : MonoBehaviour {

	/// <summary>
	/// Rows renglon11, renglon12 and renglon13 each hold a single slot at child index 1. Inside a
	/// slot, child 0 is the character Image, child 2 the required-count Text, child 3 the object
	/// carrying BuyCharMiniStore, and child 4 the play object. These indices are hard-coded in
	/// drawChars, so reordering the hierarchy breaks it.
	/// </summary>
	public GameObject renglon11;
	public GameObject renglon12;
	public GameObject renglon13;

	/// <summary>
	/// Rows renglon21, renglon22 and renglon23 each hold two slots, at child indices 1 and 2 of the
	/// row itself, with the same inner layout as the single-slot rows. Hiding one of these rows
	/// hides both of its slots.
	/// </summary>
	public GameObject renglon21;
	public GameObject renglon22;
	public GameObject renglon23;

	/// <summary>
	/// Panel whose height is shrunk for small layouts. Each draw starts from the height the panel
	/// had at the first draw.
	/// </summary>
	public RectTransform father;
	/// <summary>
	/// Height of father captured at the first active draw. The value 0 means not captured yet, so a
	/// panel whose height really is 0 at that moment is captured again on a later draw.
	/// </summary>
	float alturaBase;

	/// <summary>
	/// Level number passed to SQLiteQueriesClass.getRequeriments to choose which characters and
	/// counts are shown.
	/// </summary>
	public int Lvl;
	/// <summary>
	/// Gate for drawChars: a call does nothing unless this is true, and a completed draw sets it
	/// back to false, so each draw has to be requested by setting it first.
	/// </summary>
	public bool activar;

	/// <summary>
	/// Requirements of the current level, as character name to required count. The name is used
	/// both as the database key for the owned count and as the Resources path of the slot sprite.
	/// </summary>
	public Dictionary<string,int> dicChars;

	/// <summary>
	/// Number of requirements found in the last draw; it selects which switch branch lays out the
	/// slots.
	/// </summary>
	public int cantChars;

	/// <summary>
	/// Result of the last draw: true when no shown slot needed buying, false as soon as one slot's
	/// owned count is below its required count.
	/// </summary>
	public bool siJuega = true;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{	
		
	}


	/// <summary>
	/// Redraws the panel from the database and returns nothing; callers read the outcome from
	/// siJuega, dicChars and cantChars afterwards. Each branch hides nothing itself, relying on the
	/// earlier step that hides all six rows, and only activates the rows it fills.
	/// </summary>
	public void drawChars(){
		// Without this check every call would query the database again and reset the panel height;
		// with it, repeated calls after a draw are ignored until activar is set again.
		if (activar) {
			// Starts optimistic: each slot below can only lower this to false, so the final value
			// is the AND of all slot checks, and it stays true when nothing is shown.
			siJuega = true;
			// Captures the height once so that later draws do not keep shrinking an already
			// shortened panel.
			if (alturaBase == 0) {
				alturaBase = father.sizeDelta.y;
			}
			// Reset to the captured height before the branch subtracts its own amount. Example:
			// captured height 900, then a draw with one requirement gives 650, and a later draw
			// with three gives 900 again rather than staying at 650.
			father.sizeDelta = new Vector2(father.sizeDelta.x, alturaBase);

			// Replaces the previous requirements entirely; cantChars and the slot contents below
			// all come from this result.
			dicChars = SQLiteQueriesClass.getRequeriments(Lvl);

			// Snapshot of the names so each slot can be addressed by position: slot n shows
			// keys[n]. Which character lands in which slot follows the dictionary's enumeration
			// order. Indexing dicChars with its own keys cannot miss.
			List<string> keys = new List<string>(dicChars.Keys);


		// Hide all six rows first, so that rows left visible by a previous draw with more
		// requirements disappear. Each switch branch then re-enables only the rows it uses.
		renglon11.gameObject.SetActive(false);
		renglon12.gameObject.SetActive(false);
		renglon13.gameObject.SetActive(false);

		renglon21.gameObject.SetActive(false);
		renglon22.gameObject.SetActive(false);
		renglon23.gameObject.SetActive(false);

			// Requirement counts of 0 or more than 6 match no case. In that case all rows stay
			// hidden, the height stays at the captured value, and siJuega stays true.
			cantChars = dicChars.Count;

			// Layout per count: 1 to 3 use the single-slot rows top-down; 4 uses both slots of
			// renglon21 and renglon22; 5 adds renglon13 as its fifth slot; 6 uses both slots of
			// all three two-slot rows.
			switch (cantChars) {
					// One requirement: only renglon11 is shown.
					case 1:

						// Shortest layout, 250 below the captured height; with a captured 900 the
						// panel becomes 650.
						father.sizeDelta = new Vector2(father.sizeDelta.x, father.sizeDelta.y - 250);

				// The slot is child 1 of the row; its children 0, 2, 3 and 4 are the image, count
				// text, buy object and play object.
				Transform tocado_renglon11 = renglon11.transform.GetChild (1);
				Transform tocado_renglon11_cant = tocado_renglon11.GetChild (2);
				Transform tocado_renglon11_comprar = tocado_renglon11.GetChild (3);
				Transform tocado_renglon11_jugar = tocado_renglon11.GetChild (4);

				renglon11.gameObject.SetActive(true);

				// Required count from the level data against the player's current count of that
				// character, read from the database at every draw.
				int cant11 = dicChars [keys [0]];
				int cantAcual11 = SQLiteQueriesClass.getCantChars (keys [0]);
				// The text shows the required amount, not the amount owned.
				tocado_renglon11_cant.GetComponent<Text> ().text = "" + cant11;
				Transform tocado_renglon11_skin = tocado_renglon11.GetChild (0);
				// Loads the sprite whose Resources path equals the character name; if none exists
				// the cast yields null and the Image is given a null sprite.
				Sprite newSprite11 = Resources.Load(keys[0], typeof(Sprite)) as Sprite;
				tocado_renglon11_skin.GetComponent<Image>().sprite = newSprite11;
                // Owning at least the required amount counts as met. Example: required 3 and owned
                // 3 shows play; required 3 and owned 2 shows buy.
                if (cant11 <= cantAcual11) {
							tocado_renglon11_comprar.gameObject.SetActive (false);
							tocado_renglon11_jugar.gameObject.SetActive (true);
							// Leaves siJuega unchanged, so a met slot can never turn the flag back
							// to true after an earlier slot set it false.
							if (siJuega) {
									siJuega = true;
							}
						} else {
							// Shows the buy control and hands its BuyCharMiniStore the required
							// count and the character name of this slot.
							tocado_renglon11_comprar.gameObject.SetActive (true);
							tocado_renglon11_comprar.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon11_comprar.GetComponent<BuyCharMiniStore> ().cant = cant11;
							tocado_renglon11_comprar.GetComponent<BuyCharMiniStore> ().charName = keys [0];
							tocado_renglon11_jugar.gameObject.SetActive (false);
							// Any single unmet slot makes the whole draw report false, whatever
							// the other slots show.
							siJuega = false;
						}

						break;
					// Two requirements: renglon11 shows keys[0] and renglon12 shows keys[1].
					case 2:

						// 150 below the captured height, so two slots leave more room than one; a
						// captured 900 becomes 750.
						father.sizeDelta = new Vector2(father.sizeDelta.x, father.sizeDelta.y - 150);

				Transform tocado_renglon11_es_2 = renglon11.transform.GetChild (1);
				Transform tocado_renglon11_comprar_es_2 = tocado_renglon11_es_2.GetChild (3);
				Transform tocado_renglon11_cant_es_2 = tocado_renglon11_es_2.GetChild (2);
				Transform tocado_renglon11_jugar_es_2 = tocado_renglon11_es_2.GetChild (4);

				renglon11.gameObject.SetActive(true);

				int cant11_es_2 = dicChars [keys [0]];
				int cantAcual11_es_2 = SQLiteQueriesClass.getCantChars (keys [0]);
				tocado_renglon11_cant_es_2.GetComponent<Text> ().text = "" + cant11_es_2;
				// Reuses the variables declared in the first case; the switch shares one scope,
				// and they are assigned here before use.
				tocado_renglon11_skin = tocado_renglon11_es_2.GetChild (0);
				newSprite11 = Resources.Load(keys[0], typeof(Sprite)) as Sprite;
				tocado_renglon11_skin.GetComponent<Image>().sprite = newSprite11;
                if (cant11_es_2 <= cantAcual11_es_2) {
							tocado_renglon11_comprar_es_2.gameObject.SetActive (false);
							tocado_renglon11_jugar_es_2.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon11_comprar_es_2.gameObject.SetActive (true);
							tocado_renglon11_comprar_es_2.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon11_comprar_es_2.GetComponent<BuyCharMiniStore> ().cant = cant11_es_2;
							tocado_renglon11_comprar_es_2.GetComponent<BuyCharMiniStore> ().charName = keys [0];
							tocado_renglon11_jugar_es_2.gameObject.SetActive (false);
							siJuega = false;
						}

						// Second slot of this layout, filled the same way from keys[1] and able to
						// set siJuega to false on its own.
						Transform tocado_renglon12_es_2 = renglon12.transform.GetChild (1);
						Transform tocado_renglon12_skin_es_2 = tocado_renglon12_es_2.GetChild (0);
						Transform tocado_renglon12_cant_es_2 = tocado_renglon12_es_2.GetChild (2);
						Transform tocado_renglon12_comprar_es_2 = tocado_renglon12_es_2.GetChild (3);
						Transform tocado_renglon12_jugar_es_2 = tocado_renglon12_es_2.GetChild (4);

						renglon12.gameObject.SetActive(true);

						int cant12_es_2 = dicChars [keys [1]];
						int cantAcual12_es_2 = SQLiteQueriesClass.getCantChars (keys [1]);
						tocado_renglon12_cant_es_2.GetComponent<Text> ().text = "" + cant12_es_2;
						// The sprite variable from the first slot is overwritten here; the first
						// slot's Image already holds its own sprite.
						newSprite11 = Resources.Load(keys[1], typeof(Sprite)) as Sprite;
						tocado_renglon12_skin_es_2.GetComponent<Image>().sprite = newSprite11;
                if (cant12_es_2 <= cantAcual12_es_2) {
							tocado_renglon12_comprar_es_2.gameObject.SetActive (false);
							tocado_renglon12_jugar_es_2.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon12_comprar_es_2.gameObject.SetActive (true);
							tocado_renglon12_comprar_es_2.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon12_comprar_es_2.GetComponent<BuyCharMiniStore> ().cant = cant12_es_2;
							tocado_renglon12_comprar_es_2.GetComponent<BuyCharMiniStore> ().charName = keys [1];
							tocado_renglon12_jugar_es_2.gameObject.SetActive (false);
							siJuega = false;
						}

						break;

					// Three requirements: one per single-slot row. No height change, so the panel
					// keeps the full captured height.
					case 3:

				Transform tocado_renglon11_es_tres = renglon11.transform.GetChild ( 1);
				Transform tocado_renglon11_cant_es3 = tocado_renglon11_es_tres.GetChild (2);
				Transform tocado_renglon11_comprar_es_3 = tocado_renglon11_es_tres.GetChild (3);
				Transform tocado_renglon11_JUGAR_es_3 = tocado_renglon11_es_tres.GetChild (4);

				renglon11.gameObject.SetActive(true);

				int cant11_es_3 = dicChars [keys [0]];
				int cantAcual11_es_3 = SQLiteQueriesClass.getCantChars (keys [0]);
				tocado_renglon11_cant_es3.GetComponent<Text> ().text = "" + cant11_es_3;
				Transform tocado_renglon11_skin_es3 = tocado_renglon11_es_tres.GetChild (0);
				Sprite newSprite11_es3 = Resources.Load(keys[0], typeof(Sprite)) as Sprite;
				tocado_renglon11_skin_es3.GetComponent<Image>().sprite = newSprite11_es3;
                if (cant11_es_3 <= cantAcual11_es_3) {
							tocado_renglon11_comprar_es_3.gameObject.SetActive (false);
							tocado_renglon11_JUGAR_es_3.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon11_comprar_es_3.gameObject.SetActive (true);
							tocado_renglon11_comprar_es_3.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon11_comprar_es_3.GetComponent<BuyCharMiniStore> ().cant = cant11_es_3;
							tocado_renglon11_comprar_es_3.GetComponent<BuyCharMiniStore> ().charName = keys [0];
							tocado_renglon11_JUGAR_es_3.gameObject.SetActive (false);
							siJuega = false;
						}


				// Middle row for keys[1], same slot layout as above.
				Transform tocado_renglon12_es_3 = renglon12.transform.GetChild (1);
				Transform tocado_renglon12_cant_es_3 = tocado_renglon12_es_3.GetChild (2);
				Transform tocado_renglon12_comprar_es_3 = tocado_renglon12_es_3.GetChild (3);
				Transform tocado_renglon12_jugar_es_3 = tocado_renglon12_es_3.GetChild (4);

				renglon12.gameObject.SetActive(true);

				int cant12_es_3 = dicChars [keys [1]];
				int cantAcual12_es_3 = SQLiteQueriesClass.getCantChars (keys [1]);
				tocado_renglon12_cant_es_3.GetComponent<Text> ().text = "" + cant12_es_3;
				Transform tocado_renglon12_skin_es_3 = tocado_renglon12_es_3.GetChild (0);
				Sprite newSprite12_es_3 = Resources.Load(keys[1], typeof(Sprite)) as Sprite;
				tocado_renglon12_skin_es_3.GetComponent<Image>().sprite = newSprite12_es_3;
                if (cant12_es_3 <= cantAcual12_es_3) {
							tocado_renglon12_comprar_es_3.gameObject.SetActive (false);
							tocado_renglon12_jugar_es_3.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon12_comprar_es_3.gameObject.SetActive (true);
							tocado_renglon12_comprar_es_3.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon12_comprar_es_3.GetComponent<BuyCharMiniStore> ().cant = cant12_es_3;
							tocado_renglon12_comprar_es_3.GetComponent<BuyCharMiniStore> ().charName = keys [1];
							tocado_renglon12_jugar_es_3.gameObject.SetActive (false);
							siJuega = false;
						}


				// Bottom single-slot row for keys[2].
				Transform tocado_renglon13_es_tres = renglon13.transform.GetChild (1);
				Transform tocado_renglon13_cant_es_3 = tocado_renglon13_es_tres.GetChild (2);
				Transform tocado_renglon13_comprar_es_3 = tocado_renglon13_es_tres.GetChild (3);
				Transform tocado_renglon13_jugar_es_3 = tocado_renglon13_es_tres.GetChild (4);

				renglon13.gameObject.SetActive(true);

				int cant13_es_3 = dicChars [keys [2]];
				int cantAcual13_es_3 = SQLiteQueriesClass.getCantChars (keys [2]);
				tocado_renglon13_cant_es_3.GetComponent<Text> ().text = "" + cant13_es_3;
				Transform tocado_renglon13_skin_es3 = tocado_renglon13_es_tres.GetChild (0);
				Sprite newSprite13_es3 = Resources.Load(keys[2], typeof(Sprite)) as Sprite;
				tocado_renglon13_skin_es3.GetComponent<Image>().sprite = newSprite13_es3;
                if (cant13_es_3 <= cantAcual13_es_3) {
							tocado_renglon13_comprar_es_3.gameObject.SetActive (false);
							tocado_renglon13_jugar_es_3.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon13_comprar_es_3.gameObject.SetActive (true);
							tocado_renglon13_comprar_es_3.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon13_comprar_es_3.GetComponent<BuyCharMiniStore> ().cant = cant13_es_3;
							tocado_renglon13_comprar_es_3.GetComponent<BuyCharMiniStore> ().charName = keys [2];
							tocado_renglon13_jugar_es_3.gameObject.SetActive (false);
							siJuega = false;
						}

						break;

					// Four requirements: two slots in renglon21 and two in renglon22.
					case 4:

						// Same reduction as two requirements, since four slots also fill two rows:
						// a captured 900 becomes 750.
						father.sizeDelta = new Vector2(father.sizeDelta.x, father.sizeDelta.y - 150);

				// First slot of renglon21 holds keys[0].
				Transform tocado_renglon21_es_cuatro = renglon21.transform.GetChild ( 1);
				Transform tocado_renglon21_cant_es4 = tocado_renglon21_es_cuatro.GetChild (2);
				Transform tocado_renglon21_comprar_es_4 = tocado_renglon21_es_cuatro.GetChild (3);
				Transform tocado_renglon21_jugar_es_4 = tocado_renglon21_es_cuatro.GetChild (4);

				renglon21.gameObject.SetActive(true);

				int cant21_es_4 = dicChars [keys [0]];
				int cantAcual21_es_4 = SQLiteQueriesClass.getCantChars (keys [0]);
				tocado_renglon21_cant_es4.GetComponent<Text> ().text = "" + cant21_es_4;
				Transform tocado_renglon21_skin_es4 = tocado_renglon21_es_cuatro.GetChild (0);
				Sprite newSprite21_es4 = Resources.Load(keys[0], typeof(Sprite)) as Sprite;
				tocado_renglon21_skin_es4.GetComponent<Image>().sprite = newSprite21_es4;
                if (cant21_es_4 <= cantAcual21_es_4) {
							tocado_renglon21_comprar_es_4.gameObject.SetActive (false);
							tocado_renglon21_jugar_es_4.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon21_comprar_es_4.gameObject.SetActive (true);
							tocado_renglon21_comprar_es_4.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon21_comprar_es_4.GetComponent<BuyCharMiniStore> ().cant = cant21_es_4;
							tocado_renglon21_comprar_es_4.GetComponent<BuyCharMiniStore> ().charName = keys [0];
							tocado_renglon21_jugar_es_4.gameObject.SetActive (false);
							siJuega = false;
						}

						// The parent of the first slot is the renglon21 transform, so this picks
						// that row's child 2, its second slot, for keys[1].
						Transform tocado_renglon21_es_cuatro2 = tocado_renglon21_es_cuatro.parent.GetChild (2);
						Transform tocado_renglon21_cant_es4_2 = tocado_renglon21_es_cuatro2.GetChild (2);
						Transform tocado_renglon21_comprar_es_4_2 = tocado_renglon21_es_cuatro2.GetChild (3);
						Transform tocado_renglon21_jugar_es_4_2 = tocado_renglon21_es_cuatro2.GetChild (4);

						// The second slot follows the same met-or-buy rule with its own required
						// and owned counts.
						int cant21_es_4_2 = dicChars [keys [1]];
						int cantAcual21_es_4_2 = SQLiteQueriesClass.getCantChars (keys [1]);
						tocado_renglon21_cant_es4_2.GetComponent<Text> ().text = "" + cant21_es_4_2;
						Transform tocado_renglon21_skin_es4_2 = tocado_renglon21_es_cuatro2.GetChild (0);
						Sprite newSprite21_es4_2 = Resources.Load(keys[1], typeof(Sprite)) as Sprite;
						tocado_renglon21_skin_es4_2.GetComponent<Image>().sprite = newSprite21_es4_2;
                if (cant21_es_4_2 <= cantAcual21_es_4_2) {
							tocado_renglon21_comprar_es_4_2.gameObject.SetActive (false);
							tocado_renglon21_jugar_es_4_2.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon21_comprar_es_4_2.gameObject.SetActive (true);
							tocado_renglon21_comprar_es_4_2.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon21_comprar_es_4_2.GetComponent<BuyCharMiniStore> ().cant = cant21_es_4_2;
							tocado_renglon21_comprar_es_4_2.GetComponent<BuyCharMiniStore> ().charName = keys [1];
							tocado_renglon21_jugar_es_4_2.gameObject.SetActive (false);
							siJuega = false;
						}

						// Activates the second two-slot row before filling its first slot with
						// keys[2].
						renglon22.gameObject.SetActive(true);
						Transform tocado_renglon22_es_cuatro = renglon22.transform.GetChild (1);
						Transform tocado_renglon22_cant_es4 = tocado_renglon22_es_cuatro.GetChild (2);
						Transform tocado_renglon22_comprar_es_4 = tocado_renglon22_es_cuatro.GetChild (3);
						Transform tocado_renglon22_jugar_es_4 = tocado_renglon22_es_cuatro.GetChild (4);

						int cant22_es_4 = dicChars [keys [2]];
						int cantAcual22_es_4 = SQLiteQueriesClass.getCantChars (keys [2]);
						tocado_renglon22_cant_es4.GetComponent<Text> ().text = "" + cant22_es_4;
						Transform tocado_renglon22_skin_es4 = tocado_renglon22_es_cuatro.GetChild (0);
						Sprite newSprite22_es4 = Resources.Load(keys[2], typeof(Sprite)) as Sprite;
						tocado_renglon22_skin_es4.GetComponent<Image>().sprite = newSprite22_es4;
                if (cant22_es_4 <= cantAcual22_es_4) {
							tocado_renglon22_comprar_es_4.gameObject.SetActive (false);
							tocado_renglon22_jugar_es_4.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon22_comprar_es_4.gameObject.SetActive (true);
							tocado_renglon22_comprar_es_4.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon22_comprar_es_4.GetComponent<BuyCharMiniStore> ().cant = cant22_es_4;
							tocado_renglon22_comprar_es_4.GetComponent<BuyCharMiniStore> ().charName = keys [2];
							tocado_renglon22_jugar_es_4.gameObject.SetActive (false);
							siJuega = false;
						}

						// renglon22 is already active; this picks the row's child 2 directly, its
						// second slot, for keys[3].
						renglon22.gameObject.SetActive(true);
						Transform tocado_renglon22_es_cuatro2 = renglon22.transform.GetChild (2);
						Transform tocado_renglon22_cant_es4_2 = tocado_renglon22_es_cuatro2.GetChild (2);
						Transform tocado_renglon22_comprar_es_4_2 = tocado_renglon22_es_cuatro2.GetChild (3);
						Transform tocado_renglon22_jugar_es_4_2 = tocado_renglon22_es_cuatro2.GetChild (4);

						int cant22_es_4_2 = dicChars [keys [3]];
						int cantAcual22_es_4_2 = SQLiteQueriesClass.getCantChars (keys [3]);
						tocado_renglon22_cant_es4_2.GetComponent<Text> ().text = "" + cant22_es_4_2;
						Transform tocado_renglon22_skin_es4_2 = tocado_renglon22_es_cuatro2.GetChild (0);
						Sprite newSprite22_es4_2 = Resources.Load(keys[3], typeof(Sprite)) as Sprite;
						tocado_renglon22_skin_es4_2.GetComponent<Image>().sprite = newSprite22_es4_2;
                if (cant22_es_4_2 <= cantAcual22_es_4_2) {
							tocado_renglon22_comprar_es_4_2.gameObject.SetActive (false);
							tocado_renglon22_jugar_es_4_2.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon22_comprar_es_4_2.gameObject.SetActive (true);
							tocado_renglon22_comprar_es_4_2.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon22_comprar_es_4_2.GetComponent<BuyCharMiniStore> ().cant = cant22_es_4_2;
							tocado_renglon22_comprar_es_4_2.GetComponent<BuyCharMiniStore> ().charName = keys [3];
							tocado_renglon22_jugar_es_4_2.gameObject.SetActive (false);
							siJuega = false;
						}



						break;

					// Five requirements: both slots of renglon21 and renglon22, plus renglon13 for
					// the fifth. No height change, so the full captured height is kept.
					case 5:

				// renglon21 child 1 takes keys[0].
				Transform tocado_renglon21_es_cin = renglon21.transform.GetChild ( 1);
				Transform tocado_renglon21_cant_es_5 = tocado_renglon21_es_cin.GetChild (2);
				Transform tocado_renglon21_comprar_es_5 = tocado_renglon21_es_cin.GetChild (3);
				Transform tocado_renglon21_jugar_es_5 = tocado_renglon21_es_cin.GetChild (4);

				renglon21.gameObject.SetActive(true);

				int cant21_es_5 = dicChars [keys [0]];
				int cantAcual21_es_5 = SQLiteQueriesClass.getCantChars (keys [0]);
				tocado_renglon21_cant_es_5.GetComponent<Text> ().text = "" + cant21_es_5;
				Transform tocado_renglon21_skin_es_5 = tocado_renglon21_es_cin.GetChild (0);
				Sprite newSprite21_es5 = Resources.Load(keys[0], typeof(Sprite)) as Sprite;
				tocado_renglon21_skin_es_5.GetComponent<Image>().sprite = newSprite21_es5;
                if (cant21_es_5 <= cantAcual21_es_5) {
							tocado_renglon21_comprar_es_5.gameObject.SetActive (false);
							tocado_renglon21_jugar_es_5.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon21_comprar_es_5.gameObject.SetActive (true);
							tocado_renglon21_comprar_es_5.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon21_comprar_es_5.GetComponent<BuyCharMiniStore> ().cant = cant21_es_5;
							tocado_renglon21_comprar_es_5.GetComponent<BuyCharMiniStore> ().charName = keys [0];
							tocado_renglon21_jugar_es_5.gameObject.SetActive (false);
							siJuega = false;
						}

				// Second slot of renglon21, reached through the first slot's parent, for keys[1].
				Transform tocado_renglon21_es_cin2 = tocado_renglon21_es_cin.parent.GetChild (2);
						Transform tocado_renglon21_cant_es5_2 = tocado_renglon21_es_cin2.GetChild (2);
						Transform tocado_renglon21_comprar_es_5_2 = tocado_renglon21_es_cin2.GetChild (3);
						Transform tocado_renglon21_jugar_es_5_2 = tocado_renglon21_es_cin2.GetChild (4);

						int cant21_es_5_2 = dicChars [keys [1]];
						int cantAcual21_es_5_2 = SQLiteQueriesClass.getCantChars (keys [1]);
						tocado_renglon21_cant_es5_2.GetComponent<Text> ().text = "" + cant21_es_5_2;
						Transform tocado_renglon21_skin_es5_2 = tocado_renglon21_es_cin2.GetChild (0);
						Sprite newSprite21_es5_2 = Resources.Load(keys[1], typeof(Sprite)) as Sprite;
						tocado_renglon21_skin_es5_2.GetComponent<Image>().sprite = newSprite21_es5_2;
                if (cant21_es_5_2 <= cantAcual21_es_5_2) {
							tocado_renglon21_comprar_es_5_2.gameObject.SetActive (false);
							tocado_renglon21_jugar_es_5_2.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon21_comprar_es_5_2.gameObject.SetActive (true);
							tocado_renglon21_comprar_es_5_2.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon21_comprar_es_5_2.GetComponent<BuyCharMiniStore> ().cant = cant21_es_5_2;
							tocado_renglon21_comprar_es_5_2.GetComponent<BuyCharMiniStore> ().charName = keys [1];
							tocado_renglon21_jugar_es_5_2.gameObject.SetActive (false);
							siJuega = false;
						}

						// renglon22 is turned on and its first slot takes keys[2].
						renglon22.gameObject.SetActive(true);
				Transform tocado_renglon22_es_cin = renglon22.transform.GetChild (1);
						Transform tocado_renglon22_cant_es5 = tocado_renglon22_es_cin.GetChild (2);
						Transform tocado_renglon22_comprar_es_5 = tocado_renglon22_es_cin.GetChild (3);
						Transform tocado_renglon22_jugar_es_5 = tocado_renglon22_es_cin.GetChild (4);

						int cant22_es_5 = dicChars [keys [2]];
						int cantAcual22_es_5 = SQLiteQueriesClass.getCantChars (keys [2]);
						tocado_renglon22_cant_es5.GetComponent<Text> ().text = "" + cant22_es_5;
						Transform tocado_renglon22_skin_es5 = tocado_renglon22_es_cin.GetChild (0);
						Sprite newSprite22_es5 = Resources.Load(keys[2], typeof(Sprite)) as Sprite;
						tocado_renglon22_skin_es5.GetComponent<Image>().sprite = newSprite22_es5;
                if (cant22_es_5 <= cantAcual22_es_5) {
							tocado_renglon22_comprar_es_5.gameObject.SetActive (false);
							tocado_renglon22_jugar_es_5.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon22_comprar_es_5.gameObject.SetActive (true);
							tocado_renglon22_comprar_es_5.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon22_comprar_es_5.GetComponent<BuyCharMiniStore> ().cant = cant22_es_5;
							tocado_renglon22_comprar_es_5.GetComponent<BuyCharMiniStore> ().charName = keys [2];
							tocado_renglon22_jugar_es_5.gameObject.SetActive (false);
							siJuega = false;
						}

				// Second slot of renglon22 for keys[3].
				Transform tocado_renglon22_es_cin2 = tocado_renglon22_es_cin.parent.GetChild (2);
						Transform tocado_renglon22_cant_es5_2 = tocado_renglon22_es_cin2.GetChild (2);
						Transform tocado_renglon22_comprar_es_5_2 = tocado_renglon22_es_cin2.GetChild (3);
						Transform tocado_renglon22_jugar_es_5_2 = tocado_renglon22_es_cin2.GetChild (4);

						int cant22_es_5_2 = dicChars [keys [3]];
						int cantAcual22_es_5_2 = SQLiteQueriesClass.getCantChars (keys [3]);
						tocado_renglon22_cant_es5_2.GetComponent<Text> ().text = "" + cant22_es_5_2;
						Transform tocado_renglon22_skin_es5_2 = tocado_renglon22_es_cin2.GetChild (0);
						Sprite newSprite22_es5_2 = Resources.Load(keys[3], typeof(Sprite)) as Sprite;
						tocado_renglon22_skin_es5_2.GetComponent<Image>().sprite = newSprite22_es5_2;
                if (cant22_es_5_2 <= cantAcual22_es_5_2) {
							tocado_renglon22_comprar_es_5_2.gameObject.SetActive (false);
							tocado_renglon22_jugar_es_5_2.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon22_comprar_es_5_2.gameObject.SetActive (true);
							tocado_renglon22_comprar_es_5_2.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon22_comprar_es_5_2.GetComponent<BuyCharMiniStore> ().cant = cant22_es_5_2;
							tocado_renglon22_comprar_es_5_2.GetComponent<BuyCharMiniStore> ().charName = keys [3];
							tocado_renglon22_jugar_es_5_2.gameObject.SetActive (false);
							siJuega = false;
						}

				// The fifth requirement goes into the single-slot row renglon13, child 1, using
				// keys[4]; renglon23 stays hidden in this layout.
				Transform tocado_renglon13_es_cin = renglon13.transform.GetChild (1);
						Transform tocado_renglon13_cant_es_5 = tocado_renglon13_es_cin.GetChild (2);
						Transform tocado_renglon13_comprar_es_5 = tocado_renglon13_es_cin.GetChild (3);
						Transform tocado_renglon13_jugar_es_5 = tocado_renglon13_es_cin.GetChild (4);

						renglon13.gameObject.SetActive(true);

						// keys[4] exists here because the dictionary count is exactly 5 in this
						// branch.
						int cant13_es_5 = dicChars [keys [4]];
						int cantAcual13_es_5 = SQLiteQueriesClass.getCantChars (keys [4]);
						tocado_renglon13_cant_es_5.GetComponent<Text> ().text = "" + cant13_es_5;
						Transform tocado_renglon13_skin_es_5 = tocado_renglon13_es_cin.GetChild (0);
						Sprite newSprite13_es5 = Resources.Load(keys[4], typeof(Sprite)) as Sprite;
						tocado_renglon13_skin_es_5.GetComponent<Image>().sprite = newSprite13_es5;

                if (cant13_es_5 <= cantAcual13_es_5) {
							tocado_renglon13_comprar_es_5.gameObject.SetActive (false);
							tocado_renglon13_jugar_es_5.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon13_comprar_es_5.gameObject.SetActive (true);
							tocado_renglon13_comprar_es_5.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon13_comprar_es_5.GetComponent<BuyCharMiniStore> ().cant = cant13_es_5;
							tocado_renglon13_comprar_es_5.GetComponent<BuyCharMiniStore> ().charName = keys [4];
							tocado_renglon13_jugar_es_5.gameObject.SetActive (false);
							siJuega = false;
						}

						break;

					// Six requirements: both slots of each two-slot row, keys[0] to keys[5] in row
					// order. No height change.
					case 6:

				// renglon21 child 1 takes keys[0].
				Transform tocado_renglon21_es_seis = renglon21.transform.GetChild ( 1);
				Transform tocado_renglon21_cant_es_6 = tocado_renglon21_es_seis.GetChild (2);
				Transform tocado_renglon21_comprar_es_6 = tocado_renglon21_es_seis.GetChild (3);
				Transform tocado_renglon21_jugar_es_6 = tocado_renglon21_es_seis.GetChild (4);

				renglon21.gameObject.SetActive(true);

				int cant21_es_6 = dicChars [keys [0]];
				int cantAcual21_es_6 = SQLiteQueriesClass.getCantChars (keys [0]);
				tocado_renglon21_cant_es_6.GetComponent<Text> ().text = "" + cant21_es_6;
				Transform tocado_renglon21_skin_es_6 = tocado_renglon21_es_seis.GetChild (0);
				Sprite newSprite21_es6 = Resources.Load(keys[0], typeof(Sprite)) as Sprite;
				tocado_renglon21_skin_es_6.GetComponent<Image>().sprite = newSprite21_es6;
                if (cant21_es_6 <= cantAcual21_es_6) {
							tocado_renglon21_comprar_es_6.gameObject.SetActive (false);
							tocado_renglon21_jugar_es_6.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon21_comprar_es_6.gameObject.SetActive (true);
							tocado_renglon21_comprar_es_6.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon21_comprar_es_6.GetComponent<BuyCharMiniStore> ().cant = cant21_es_6;
							tocado_renglon21_comprar_es_6.GetComponent<BuyCharMiniStore> ().charName = keys [0];
							tocado_renglon21_jugar_es_6.gameObject.SetActive (false);
							siJuega = false;
						}

						// Second slot of renglon21, through the first slot's parent, for keys[1].
						Transform tocado_renglon21_es_seis2 = tocado_renglon21_es_seis.parent.GetChild (2);
						Transform tocado_renglon21_cant_es6_2 = tocado_renglon21_es_seis2.GetChild (2);
						Transform tocado_renglon21_comprar_es_6_2 = tocado_renglon21_es_seis2.GetChild (3);
						Transform tocado_renglon21_jugar_es_6_2 = tocado_renglon21_es_seis2.GetChild (4);

						int cant21_es_6_2 = dicChars [keys [1]];
						int cantAcual21_es_6_2 = SQLiteQueriesClass.getCantChars (keys [1]);
						tocado_renglon21_cant_es6_2.GetComponent<Text> ().text = "" + cant21_es_6_2;
						Transform tocado_renglon21_skin_es6_2 = tocado_renglon21_es_seis2.GetChild (0);
						Sprite newSprite21_es6_2 = Resources.Load(keys[1], typeof(Sprite)) as Sprite;
						tocado_renglon21_skin_es6_2.GetComponent<Image>().sprite = newSprite21_es6_2;
                if (cant21_es_6_2 <= cantAcual21_es_6_2) {
							tocado_renglon21_comprar_es_6_2.gameObject.SetActive (false);
							tocado_renglon21_jugar_es_6_2.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon21_comprar_es_6_2.gameObject.SetActive (true);
							tocado_renglon21_comprar_es_6_2.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon21_comprar_es_6_2.GetComponent<BuyCharMiniStore> ().cant = cant21_es_6_2;
							tocado_renglon21_comprar_es_6_2.GetComponent<BuyCharMiniStore> ().charName = keys [1];
							tocado_renglon21_jugar_es_6_2.gameObject.SetActive (false);
							siJuega = false;
						}

						// renglon22 first slot for keys[2].
						renglon22.gameObject.SetActive(true);
						Transform tocado_renglon22_es_seis = renglon22.transform.GetChild (1);
						Transform tocado_renglon22_cant_es6 = tocado_renglon22_es_seis.GetChild (2);
						Transform tocado_renglon22_comprar_es_6 = tocado_renglon22_es_seis.GetChild (3);
						Transform tocado_renglon22_jugar_es_6 = tocado_renglon22_es_seis.GetChild (4);

						int cant22_es_6 = dicChars [keys [2]];
						int cantAcual22_es_6 = SQLiteQueriesClass.getCantChars (keys [2]);
						tocado_renglon22_cant_es6.GetComponent<Text> ().text = "" + cant22_es_6;
						Transform tocado_renglon22_skin_es6 = tocado_renglon22_es_seis.GetChild (0);
						Sprite newSprite22_es6 = Resources.Load(keys[2], typeof(Sprite)) as Sprite;
						tocado_renglon22_skin_es6.GetComponent<Image>().sprite = newSprite22_es6;
                if (cant22_es_6 <= cantAcual22_es_6) {
							tocado_renglon22_comprar_es_6.gameObject.SetActive (false);
							tocado_renglon22_jugar_es_6.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon22_comprar_es_6.gameObject.SetActive (true);
							tocado_renglon22_comprar_es_6.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon22_comprar_es_6.GetComponent<BuyCharMiniStore> ().cant = cant22_es_6;
							tocado_renglon22_comprar_es_6.GetComponent<BuyCharMiniStore> ().charName = keys [2];
							tocado_renglon22_jugar_es_6.gameObject.SetActive (false);
							siJuega = false;
						}

						// renglon22 second slot for keys[3].
						Transform tocado_renglon22_es_seis2 = tocado_renglon22_es_seis.parent.GetChild (2);
						Transform tocado_renglon22_cant_es6_2 = tocado_renglon22_es_seis2.GetChild (2);
						Transform tocado_renglon22_comprar_es_6_2 = tocado_renglon22_es_seis2.GetChild (3);
						Transform tocado_renglon22_jugar_es_6_2 = tocado_renglon22_es_seis2.GetChild (4);

						int cant22_es_6_2 = dicChars [keys [3]];
						int cantAcual22_es_6_2 = SQLiteQueriesClass.getCantChars (keys [3]);
						tocado_renglon22_cant_es6_2.GetComponent<Text> ().text = "" + cant22_es_6_2;
						Transform tocado_renglon22_skin_es6_2 = tocado_renglon22_es_seis2.GetChild (0);
						Sprite newSprite22_es6_2 = Resources.Load(keys[3], typeof(Sprite)) as Sprite;
						tocado_renglon22_skin_es6_2.GetComponent<Image>().sprite = newSprite22_es6_2;
                if (cant22_es_6_2 <= cantAcual22_es_6_2) {
							tocado_renglon22_comprar_es_6_2.gameObject.SetActive (false);
							tocado_renglon22_jugar_es_6_2.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon22_comprar_es_6_2.gameObject.SetActive (true);
							tocado_renglon22_comprar_es_6_2.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon22_comprar_es_6_2.GetComponent<BuyCharMiniStore> ().cant = cant22_es_6_2;
							tocado_renglon22_comprar_es_6_2.GetComponent<BuyCharMiniStore> ().charName = keys [3];
							tocado_renglon22_jugar_es_6_2.gameObject.SetActive (false);
							siJuega = false;
						}

						// renglon23 is activated here; it is used only in the six-requirement
						// layout.
						renglon23.gameObject.SetActive(true);
						Transform tocado_renglon23_es_seis = renglon23.transform.GetChild (1);
						Transform tocado_renglon23_cant_es6 = tocado_renglon23_es_seis.GetChild (2);
						Transform tocado_renglon23_comprar_es_6 = tocado_renglon23_es_seis.GetChild (3);
						Transform tocado_renglon23_jugar_es_6 = tocado_renglon23_es_seis.GetChild (4);

						// First slot of renglon23 takes keys[4].
						int cant23_es_6 = dicChars [keys [4]];
						int cantAcual23_es_6 = SQLiteQueriesClass.getCantChars (keys [4]);
						tocado_renglon23_cant_es6.GetComponent<Text> ().text = "" + cant23_es_6;
						Transform tocado_renglon23_skin_es6 = tocado_renglon23_es_seis.GetChild (0);
						Sprite newSprite23_es6 = Resources.Load(keys[4], typeof(Sprite)) as Sprite;
						tocado_renglon23_skin_es6.GetComponent<Image>().sprite = newSprite23_es6;
                if (cant23_es_6 <= cantAcual23_es_6) {
							tocado_renglon23_comprar_es_6.gameObject.SetActive (false);
							tocado_renglon23_jugar_es_6.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon23_comprar_es_6.gameObject.SetActive (true);
							tocado_renglon23_comprar_es_6.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon23_comprar_es_6.GetComponent<BuyCharMiniStore> ().cant = cant23_es_6;
							tocado_renglon23_comprar_es_6.GetComponent<BuyCharMiniStore> ().charName = keys [4];
							tocado_renglon23_jugar_es_6.gameObject.SetActive (false);
							siJuega = false;
						}

						// Last slot, renglon23 child 2, for keys[5]; after it siJuega holds the
						// combined result of all six checks.
						Transform tocado_renglon23_es_seis2 = tocado_renglon23_es_seis.parent.GetChild (2);
						Transform tocado_renglon23_cant_es6_2 = tocado_renglon23_es_seis2.GetChild (2);
						Transform tocado_renglon23_comprar_es_6_2 = tocado_renglon23_es_seis2.GetChild (3);
						Transform tocado_renglon23_jugar_es_6_2 = tocado_renglon23_es_seis2.GetChild (4);

						int cant23_es_6_2 = dicChars [keys [5]];
						int cantAcual23_es_6_2 = SQLiteQueriesClass.getCantChars (keys [5]);
						tocado_renglon23_cant_es6_2.GetComponent<Text> ().text = "" + cant23_es_6_2;
						Transform tocado_renglon23_skin_es6_2 = tocado_renglon23_es_seis2.GetChild (0);
						Sprite newSprite23_es6_2 = Resources.Load(keys[5], typeof(Sprite)) as Sprite;
						tocado_renglon23_skin_es6_2.GetComponent<Image>().sprite = newSprite23_es6_2;
                if (cant23_es_6_2 <= cantAcual23_es_6_2) {
							tocado_renglon23_comprar_es_6_2.gameObject.SetActive (false);
							tocado_renglon23_jugar_es_6_2.gameObject.SetActive (true);
							if (siJuega) {
									siJuega = true;
							}
						} else {
							tocado_renglon23_comprar_es_6_2.gameObject.SetActive (true);
							tocado_renglon23_comprar_es_6_2.GetComponent<BuyCharMiniStore> ().updateStatus ();
							tocado_renglon23_comprar_es_6_2.GetComponent<BuyCharMiniStore> ().cant = cant23_es_6_2;
							tocado_renglon23_comprar_es_6_2.GetComponent<BuyCharMiniStore> ().charName = keys [5];
							tocado_renglon23_jugar_es_6_2.gameObject.SetActive (false);
							siJuega = false;
						}
						

						break;


			
			}
			// Cleared after every active draw, including counts that matched no case. Further
			// calls are no-ops until activar is set to true again.
			activar = false;
		}
	}


}
