/*
 * Drives one tower tile on a map screen. The numeric estado picks which sprites, icon, timer and
 * star counter are shown, and a countdown coroutine turns a loading tower into one ready to
 * harvest, or a sacked tower into a destroyed one. Start and setStatus apply nearly the same
 * per-state layout, so a state changed at runtime needs a setStatus call afterwards.
 * HarvestExperience is the public action: it adds cantExp to the score and saves it, pays for a
 * repair out of the coin text, or opens the requirements window or loads the level. Pause and
 * focus callbacks measure time spent in the background so the countdown can subtract it.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class TorreGemaScript : MonoBehaviour {

	public Text timerText;
	private float startTime;
	public int horas;
	public int minutos;
	public int segundos;
	/// <summary>
	/// Background seconds measured in OnApplicationFocus; Countdown subtracts them once and resets
	/// this to zero.
	/// </summary>
	double timeMinimized;
	/// <summary>
	/// DateTime.MinValue means no pause is pending; it is set on pause and cleared on focus.
	/// </summary>
	DateTime timeInPause;
	public Text expCounter;
	public int counter;
	public int estado; // 1 -> inactiva, 2 -> Saqueada, 3 -> Destruida, 4 -> Cargando, 5->Vulnerable, 6->normal
	public int level = 1;
	public string typeLevel = "Conquer";
	public Image icono;
	public Text coinText;
	public int costoReparacion;
	public bool countTime = true;
	public int cantExp = 100;
	/// <summary>
	/// Set only when a state-4 countdown reaches zero; HarvestExperience awards experience only
	/// while it is true.
	/// </summary>
	bool recolectar=false;
	public GameObject timerFull;
	public Image torreImage; 
	public GameObject starsCounter;
	public GameObject RequirementsWindow;
	private App42RankingTower newRanking = new App42RankingTower();
	/// <summary>
	/// Checked every frame by Update.
	/// </summary>
	public bool cheat;
	public Image crown;
	void Start () {
		newRanking.inicializa ();
		// Later parsed with Convert.ToInt32 in HarvestExperience, so this text must stay a plain
		// integer.
		expCounter.text = string.Empty + newRanking.score;

		string eve = "gameOver";
		Dictionary<string,object> parametroEve = new Dictionary<string,object>();
		parametroEve.Add("runningGame", true);
		Analytics.CustomEvent(eve, parametroEve);

		UnityEngine.Application.runInBackground = true;
		if (estado == 1) {
			timerFull.SetActive (false);
			torreImage.gameObject.GetComponent<Image> ().enabled = false;
			starsCounter.SetActive (false);
			icono.transform.localPosition = new Vector3 (icono.transform.localPosition.x, icono.transform.localPosition.y - 30);
		}
		if (estado == 2) {
			// A sacked tower always counts down 10 seconds, and Countdown then turns it into a
			// destroyed tower (state 3).
			startTime = 10;
			StartCoroutine (Countdown(startTime+1.0f));
			Sprite icono1 = Resources.Load("swords", typeof(Sprite)) as Sprite;
			icono.sprite = icono1;
		}
		if (estado == 3) {
			timerFull.SetActive (false);
			Sprite hammer = Resources.Load("martillo", typeof(Sprite)) as Sprite;
			icono.sprite = hammer;
			Sprite towerRuin = Resources.Load("TorreDestruida1", typeof(Sprite)) as Sprite;
			torreImage.sprite = towerRuin;
			torreImage.rectTransform.sizeDelta = new Vector2(150,150);
		}
		if (estado == 4) {
			icono.gameObject.SetActive(false);
			// Example: horas=1, minutos=30, segundos=0 gives 5400 s. Countdown gets 5401 because
			// its loop stops once 1.0 or less remains.
			startTime = horas*3600+minutos*60+segundos;
			StartCoroutine (Countdown(startTime+1.0f));
		}
		if (estado == 5) {
			
			timerFull.SetActive (false);
			Sprite torre = new Sprite();
			// Every fifth level uses the gem sprite for the next tower.
			if (level % 5 == 0) {
				torre = Resources.Load("TorreGemaSiguiente1", typeof(Sprite)) as Sprite;
				
			} else {
				torre = Resources.Load("TorreSiguiente1", typeof(Sprite)) as Sprite;
				
			}
			icono.gameObject.SetActive(false);
			torreImage.sprite = torre;
			if (crown != null) {
				crown.enabled = false;
			}
				
		}
		if (estado == 6) {
			icono.gameObject.SetActive(false);
			timerFull.SetActive (false);
			Sprite torre = new Sprite();
			// Level 1 and every fifth level show the gemless sprite in the normal state.
			if (level % 5 == 0 || level==1) {
				torre = Resources.Load("TorreSinGema1", typeof(Sprite)) as Sprite;
				
			} else {
				torre = Resources.Load("TorreNormal1", typeof(Sprite)) as Sprite;
				
			}
			torreImage.sprite = torre;
			if (crown != null) {
				crown.enabled = true;
			}
			torreImage.gameObject.GetComponent<Image> ().enabled = true;
			starsCounter.SetActive (true);
		}


		
	}

	/// <summary>
	/// Same layout as Start, except that state 5 also enables torreImage and hides the star
	/// counter. It does not reload the score.
	/// </summary>
	public void setStatus(){
		if (estado == 1) {
			timerFull.SetActive (false);
			torreImage.gameObject.GetComponent<Image> ().enabled = false;
			starsCounter.SetActive (false);
			icono.transform.localPosition = new Vector3 (icono.transform.localPosition.x, icono.transform.localPosition.y - 30);
		}
		if (estado == 2) {
			startTime = 10;
			StartCoroutine (Countdown(startTime+1.0f));
			Sprite icono1 = Resources.Load("swords", typeof(Sprite)) as Sprite;
			icono.sprite = icono1;
		}
		if (estado == 3) {
			timerFull.SetActive (false);
			Sprite hammer = Resources.Load("martillo", typeof(Sprite)) as Sprite;
			icono.sprite = hammer;
			Sprite towerRuin = Resources.Load("TorreDestruida1", typeof(Sprite)) as Sprite;
			torreImage.sprite = towerRuin;
			torreImage.rectTransform.sizeDelta = new Vector2(150,150);
		}
		if (estado == 4) {
			icono.gameObject.SetActive(false);
			startTime = horas*3600+minutos*60+segundos;
			StartCoroutine (Countdown(startTime+1.0f));
		}
		if (estado == 5) {
			timerFull.SetActive (false);
			Sprite torre = new Sprite();
			if (level % 5 == 0) {
				torre = Resources.Load("TorreGemaSiguiente1", typeof(Sprite)) as Sprite;
				
			} else {
				torre = Resources.Load("TorreSiguiente1", typeof(Sprite)) as Sprite;
				
			}
			icono.gameObject.SetActive(false);
			torreImage.sprite = torre;
			torreImage.enabled = true;
			starsCounter.SetActive(false);
			if (crown != null) {
				crown.enabled = false;
			}
		}
		if (estado == 6) {
			Sprite torre = new Sprite();
			if (level % 5 == 0 || level==1) {
				torre = Resources.Load("TorreSinGema1", typeof(Sprite)) as Sprite;
				
			} else {
				torre = Resources.Load("TorreNormal1", typeof(Sprite)) as Sprite;
				
			}
			torreImage.sprite = torre;
			if (crown != null) {
				crown.enabled = true;
			}	
			torreImage.gameObject.GetComponent<Image> ().enabled = true;
			icono.gameObject.SetActive(false);
			timerFull.SetActive (false);
			starsCounter.SetActive (true);
		}

	}

	
	/// <summary>
	/// Shows the timer and swaps the icon to the money sprite. Each frame it subtracts the frame
	/// time plus any pending background seconds, then writes the remainder as hh:mm:ss.
	/// </summary>
	IEnumerator Countdown(float secondsLeft)
	{
		timerFull.SetActive (true);
		Sprite moneyIcon = Resources.Load("money_icon", typeof(Sprite)) as Sprite;
		icono.sprite = moneyIcon;
		timeMinimized = 0;
		while(secondsLeft > 1.0f)
		{
			// Time spent minimized, when frames stop, counts too.
			secondsLeft -= Time.deltaTime + (float)timeMinimized;
			timeMinimized = 0;

			yield return null;
			// TimeSpan.Hours only covers 0–23, so whole days are dropped from the display; 90061 s
			// shows 01:01:01.
			TimeSpan thms = TimeSpan.FromSeconds(secondsLeft); 
			
			var hours = thms.Hours.ToString();
			var minutes = thms.Minutes.ToString();
			var seconds = thms.Seconds.ToString();

			// Pads each part to two digits, so 7 becomes "07".
			if(Convert.ToInt32(seconds) < 10){
				seconds = "0"+seconds;
			}
			if(Convert.ToInt32(minutes) < 10){
				minutes = "0"+minutes;
			}
			if(Convert.ToInt32(hours) < 10){
				hours = "0"+hours;
			}
			timerText.text = hours+":"+minutes+":"+seconds;
		}
		// The loop exits with secondsLeft at 1.0 or less. Truncation makes this branch run only
		// for values in (-1, 1]. A value of -1 or lower, which a long background stretch can
		// cause, skips both outcomes.
		if((int)secondsLeft == 0){
			if(estado == 4){
				countTime = false;
				// Enables the harvest branch in HarvestExperience; the notification below tells
				// the player.
				recolectar = true;
				timerFull.SetActive (false);
				icono.gameObject.SetActive(true);
				LocalNotification.SendNotification(1, 1, "Harvestea", "Una de tus torres ha terminado de generar Gemas! Ve a tomarlas",new Color32(0xff,0x44,0x44,255), true, true, true, "",LocalNotification.NotificationExecuteMode.Inexact);
			}
			if(estado == 2){
				timerFull.SetActive (false);
				Sprite hammer = Resources.Load("martillo", typeof(Sprite)) as Sprite;
				icono.sprite = hammer;
				// Moves the tower to the destroyed state and applies the same layout Start uses
				// for state 3.
				estado = 3;
				Sprite towerRuin = Resources.Load("TorreDestruida1", typeof(Sprite)) as Sprite;
				torreImage.sprite = towerRuin;
				torreImage.rectTransform.sizeDelta = new Vector2(150,150);
			}
		}

	}






	// Update is called once per frame
	void Update()
	{
		
		if(cheat){
			// Forces the normal state once; clearing the flag stops setStatus from running every
			// frame.
			estado = 6;
			setStatus();
			cheat = false;
		}
	}


	void OnApplicationPause(bool isGamePause){
		if (isGamePause) {
			timeInPause = DateTime.Now;
		} 
	}
	
	
	void OnApplicationFocus(bool isGameFocus){
		// Only the first focus after a pause is counted; resetting to MinValue keeps the same gap
		// from being added twice.
		if (isGameFocus && timeInPause != DateTime.MinValue) {
			// Seconds between the last pause and regaining focus, counted once.
			timeMinimized = (DateTime.Now-timeInPause).TotalSeconds;
			timeInPause = DateTime.MinValue;
		} 
	}

	public void HarvestExperience(){
		// Harvest works only after the countdown has finished. It then restarts the countdown with
		// the last startTime.
		if (recolectar && estado==4) {
			counter = Convert.ToInt32(expCounter.text)+cantExp;
			expCounter.text = string.Empty+counter;
			newRanking.inicializa ();
			newRanking.saveUserScore (counter);
			recolectar = false;
			countTime = true;
			timerFull.SetActive (true);
			icono.gameObject.SetActive(false);
			StartCoroutine (Countdown(startTime+1.0f));				
		}

		// Si esta en estado 3 y se paga, se comienza a generar el tiempo
		if (estado==3 && Convert.ToInt32(coinText.text)>=costoReparacion) {
			estado = 4;
			icono.gameObject.SetActive(false);
			int counterCoins = Convert.ToInt32(coinText.text)-costoReparacion;
			coinText.text = string.Empty+counterCoins;
			Sprite torre = Resources.Load("Watch_Tower", typeof(Sprite)) as Sprite;
			torreImage.sprite = torre;
			startTime = horas*3600+minutos*60+segundos;
			StartCoroutine (Countdown(startTime+1.0f));
		}
		// Opciones de pasar al siguiente nivel, cargando la escena correspondiente
		if ((estado == 6 || estado == 5) && SQLiteQueriesClass.getFinishedLevel(level)==0) {
			
			// Child 1 of the window must carry RequerimentsScript and child 3 must carry RunLevel.
			Transform caja = RequirementsWindow.transform.GetChild(1);
			caja.GetComponent<RequerimentsScript>().Lvl = level;
			caja.GetComponent<RequerimentsScript>().activar = true;
			RequirementsWindow.SetActive(true);
			// siJuega and dicChars are read after drawChars has run, then handed to RunLevel with
			// this level and typeLevel.
			caja.GetComponent<RequerimentsScript>().drawChars();
			var play = caja.GetComponent<RequerimentsScript>().siJuega;
			
			Transform ejecutar = RequirementsWindow.transform.GetChild(3);
			ejecutar.GetComponent<RunLevel>().level = level;
			ejecutar.GetComponent<RunLevel>().typeLevel = typeLevel;
			ejecutar.GetComponent<RunLevel>().runGame = play;
			ejecutar.GetComponent<RunLevel>().dicChars = caja.GetComponent<RequerimentsScript>().dicChars;
		}
		else if(estado == 6 || estado == 5){
			GameControll.instance.loadLevelAsync(level, typeLevel);
		}
		
	}






	
}
