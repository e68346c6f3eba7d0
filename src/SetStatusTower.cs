/*
 * Drives a map tower's look from the estado and level fields. setStatus finds the child objects,
 * then one branch per estado toggles the timer, the star counter, the star background, the tower
 * image and the action icon, and picks the tower sprite. Start applies the locked look only when
 * estado is below 2; any other estado shows only after a caller sets estado and calls setStatus.
 * Levels divisible by five get the gem tower sprite and gem image.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a map tower for its estado, as TorreGemaScript numbers them: 1 locked, 2 raided, 3
/// destroyed (repaired with the hammer), 4 charging, and 5 and 6 open. Every fifth level uses gem
/// sprites.
/// </summary>
public class SetStatusTower : MonoBehaviour {

	public Sprite torreNormal;
	public Sprite torreDestruida;
	public Sprite torreGemaNormal;
	public Sprite torreSiguiente;
	public Sprite torreGemaSiguiente;
	public Sprite gema;
	/// <summary>
	/// Read by setStatus; values outside 1 to 6 leave every child as it is.
	/// </summary>
	public int estado;

	Image iconActionImg;
	Image towerImg;
	Image gemaImg;
	Transform timerFull;
	Transform starsCounter;
	Transform starsBG;
	/// <summary>
	/// Selects the sprite variant: level % 5 == 0 picks gem sprites, so level 10 gets
	/// torreGemaNormal and level 7 gets torreNormal; level 0 also counts as a gem level.
	/// </summary>
	public int level;



	// Use this for initialization
	void Start () {
		

		timerFull = gameObject.transform.FindChild ("Timer");
		starsCounter = gameObject.transform.FindChild ("StarsCounter");
		starsBG = gameObject.transform.FindChild ("StarsEmpty");

		// Expects the tower Image as the first child. With two or more children under it, its
		// first child is the gem and its second is the action icon; otherwise its only child is
		// the icon and gemaImg stays null.
		towerImg = gameObject.transform.GetChild (0).GetComponent<Image> ();

		if (towerImg.transform.childCount > 1) {
			gemaImg = towerImg.transform.GetChild (0).GetComponent<Image> ();
			iconActionImg = towerImg.transform.GetChild (1).GetComponent<Image> ();
		} else {
			iconActionImg = towerImg.transform.GetChild (0).GetComponent<Image> ();
		}

		// Values below 2, including the default 0, become locked here; higher values are kept but
		// not drawn until setStatus is called.
		if (estado < 2) {
			estado = 1;
			setStatus ();
		} 
	}
	
	// Update is called once per frame
	void Update () {

	}
		

	public void setStatus(){

		// The lookups are repeated here so setStatus works when called before Start has run.
		timerFull = gameObject.transform.FindChild ("Timer");
		starsCounter = gameObject.transform.FindChild ("StarsCounter");
		starsBG = gameObject.transform.FindChild ("StarsEmpty");

		towerImg = gameObject.transform.GetChild (0).GetComponent<Image> ();


		if (towerImg.transform.childCount > 1) {
			gemaImg = towerImg.transform.GetChild (0).GetComponent<Image> ();
			iconActionImg = towerImg.transform.GetChild (1).GetComponent<Image> ();
		} else {
			iconActionImg = towerImg.transform.GetChild (0).GetComponent<Image> ();
		}

		if (estado == 1) {
			// Bloqueada
			if (timerFull != null) {
				timerFull.gameObject.SetActive (false);
			}
			// Locked towers hide the tower image and stars but show the icon, moved 30 units below
			// its current position.
			towerImg.enabled = false;
			starsCounter.gameObject.SetActive (false);
			starsBG.gameObject.SetActive (false);
			iconActionImg.gameObject.SetActive (true);
			iconActionImg.transform.localPosition = new Vector3(
				iconActionImg.transform.localPosition.x,
				iconActionImg.transform.localPosition.y - 30
			);
			if (level % 5 == 0) {
				towerImg.sprite = torreGemaNormal;
				gemaImg.enabled = true;
				gemaImg.sprite = gema;
			}else{
				towerImg.sprite = torreNormal;
				if (gemaImg != null) {
					gemaImg.enabled = false;
				}
			}

		}
		if (estado == 2) {
			// Sin jugar
			towerImg.enabled = true;
			starsCounter.gameObject.SetActive (true);
			starsBG.gameObject.SetActive (true);
			iconActionImg.gameObject.SetActive (true);
			if (level % 5 == 0) {
				towerImg.sprite = torreGemaNormal;
				gemaImg.enabled = true;
				gemaImg.sprite = gema;
			}else{
				towerImg.sprite = torreNormal;
			}
			// Loaded on every call; a missing resource yields a null sprite.
			Sprite espadas = Resources.Load ("swords", typeof(Sprite)) as Sprite;
			iconActionImg.sprite = espadas;

		}
		if (estado == 3) {
			//Desbloqueada

			if (timerFull != null) {
				timerFull.gameObject.SetActive (false);
			}	
			towerImg.enabled = true;
			starsCounter.gameObject.SetActive (true);
			starsBG.gameObject.SetActive (true);
			iconActionImg.gameObject.SetActive (true);
			if (level % 5 == 0) {
				towerImg.sprite = torreGemaNormal;
				gemaImg.enabled = true;
				gemaImg.sprite = gema;
			}else{
				towerImg.sprite = torreNormal;
			}
			Sprite martillo = Resources.Load ("martillo", typeof(Sprite)) as Sprite;
			iconActionImg.sprite = martillo;
			// Overrides the sprite chosen above, so destroyed towers show torreDestruida.
			towerImg.sprite = torreDestruida;

		}
		if (estado == 4) {
			//Destruida
			if (timerFull != null) {
				timerFull.gameObject.SetActive (false);
			}
			towerImg.enabled = true;
			starsCounter.gameObject.SetActive (true);
			starsBG.gameObject.SetActive (true);
			// The icon is hidden, so the coin sprite set below is only seen if a later state shows
			// the icon without replacing its sprite.
			iconActionImg.gameObject.SetActive (false);
			if (level % 5 == 0) {
				towerImg.sprite = torreGemaNormal;
				gemaImg.enabled = true;
				gemaImg.sprite = gema;
			} else {
				towerImg.sprite = torreNormal;
			}
			Sprite moneda = Resources.Load ("money_icon", typeof(Sprite)) as Sprite;
			iconActionImg.sprite = moneda;

		}
		// Like state 4, but with the Siguiente sprites and no change to the icon sprite.
		if (estado == 5) {
			if (timerFull != null) {
				timerFull.gameObject.SetActive (false);
			}
			towerImg.enabled = true;
			starsCounter.gameObject.SetActive (true);
			starsBG.gameObject.SetActive (true);
			iconActionImg.gameObject.SetActive (false);
			if (level % 5 == 0) {
				towerImg.sprite = torreGemaSiguiente;
				gemaImg.enabled = true;
				gemaImg.sprite = gema;
			} else {
				towerImg.sprite = torreSiguiente;
			}

		}
		// Same visibility as state 5, with the normal sprites.
		if (estado == 6) {
			if (timerFull != null) {
				timerFull.gameObject.SetActive (false);
			}
			towerImg.enabled = true;
			starsCounter.gameObject.SetActive (true);
			starsBG.gameObject.SetActive (true);
			iconActionImg.gameObject.SetActive (false);
			// Level 1 also gets the gem sprite in this state, and the gem where its tower has one.
			if (level % 5 == 0 || level == 1) {
				towerImg.sprite = torreGemaNormal;
				if (gemaImg != null) {
					gemaImg.enabled = true;
					gemaImg.sprite = gema;
				}
			} else {
				towerImg.sprite = torreNormal;
			}
		}

	}
}
