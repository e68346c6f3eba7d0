/*
 * Runs a tower's timer on the map and reacts to HarvestExperience calls according to the state
 * number in estado. Start loads the player's score into expCounter and turns horas, minutos and
 * segundos into startTime seconds. HarvestExperience collects cantExp points in state 4, pays
 * coins to rebuild in state 3, or opens requirements or loads the level in states 5 and 6.
 * Countdown shows the remaining time and, with the pause and focus handlers, subtracts time spent
 * paused.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class TimerHarvest : MonoBehaviour {

	public Text timerText;
	float startTime = 0;
	public int horas;
	public int minutos;
	public int segundos;
	double timeMinimized;
	DateTime timeInPause;
	public Text expCounter;
	public int counter;
	public bool countTime = true;
	public int estado;
	public Image icono;
	public Text coinText;
	public int costoReparacion;
	bool recolectar;
	public GameObject timerFull;
	public Image torreImage;

    public GameObject RequirementsWindow;
    public bool cheat;
    public int cantExp = 100;

    public int level = 1;       //aqui se esta declarando tambien el nivel actual que se esta cargando
    public string typeLevel = "Conquer";

    private App42RankingTower newRanking = new App42RankingTower();
    public Image crown;

    private int band;
    public Transform mapa;

    // Use this for initialization
    void Start () {
        newRanking.inicializa();
        expCounter.text = "" + newRanking.score;        //Obteniendo el score actual del usuario y la mueve a ranking.score

        var key = "gameOver";
        var data = new Dictionary<string, object>();
        data.Add("runningGame", true);
        Analytics.CustomEvent(key, data);

        Application.runInBackground = true;

        // For example horas 1, minutos 2, segundos 3 gives 3723 seconds; callers pass startTime +
        // 1 to Countdown.
        startTime = horas * 3600 + minutos * 60 + segundos;
	}

    IEnumerator Countdown(float secondsLeft)
    {
        timerFull.SetActive(true);
        timeMinimized = 0;
        // The loop exits once 1 second or less is left, so starting from startTime + 1 makes the
        // wait about startTime seconds.
        while (secondsLeft > 1)
        {
            // Time spent minimized, when frames stop, counts too.
            secondsLeft -= Time.deltaTime + (float)timeMinimized;
            timeMinimized = 0;
            yield return null;
            // Hours is only the hour component, so 25 hours left shows as 01.
            TimeSpan thms = TimeSpan.FromSeconds(secondsLeft);

            String hours = thms.Hours.ToString();
            String minutes = thms.Minutes.ToString();
            String seconds = thms.Seconds.ToString();

            // Each part is padded to two digits, so 5 seconds shows as 05.
            if (Convert.ToInt32(seconds) < 10)
            {
                seconds = "0" + seconds;
            }
            if (Convert.ToInt32(minutes) < 10)
            {
                minutes = "0" + minutes;
            }
            if (Convert.ToInt32(hours) < 10)
            {
                hours = "0" + hours;
            }
            timerText.text = hours + ":" + minutes + ":" + seconds;
        }

        // The cast truncates toward zero, so 0.98 or -0.5 gives 0; a leftover of -1 or below, or
        // exactly 1, runs neither branch.
        if ((int)secondsLeft == 0)
        {
            // State 4 ends ready to harvest: recolectar lets the next HarvestExperience call
            // collect.
            if (estado == 4)
            {
                countTime = false;
                recolectar = true;
                timerFull.SetActive(false);
                Sprite moneyIcon = Resources.Load("money_icon", typeof(Sprite)) as Sprite;
                icono.sprite = moneyIcon;
                icono.gameObject.SetActive(false);
                band = 1;
            }
            if (estado == 2)
            {
                timerFull.SetActive(false);
                Sprite hammer = Resources.Load("martillo", typeof(Sprite)) as Sprite;
                icono.sprite = hammer;
                estado = 3;
                Sprite towerRuin = Resources.Load("TorreDestruida1", typeof(Sprite)) as Sprite;
                torreImage.sprite = towerRuin;
                torreImage.rectTransform.sizeDelta = new Vector2(150, 150);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

	//Obteniendo tiempo en spleep mode (Pausa)
    void OnApplicationPause(bool isGamePause)
    {
        if (isGamePause)
        {
            timeInPause = System.DateTime.Now;
        }
    }
    
	//Obteniendo el tiempo en el que regresa a la app
	void OnApplicationFocus(bool isGameFocus)
    {
        // MinValue marks that no pause is recorded, so gaining focus without a prior pause adds
        // nothing, and resetting it stops one pause counting twice.
        if (isGameFocus && timeInPause != DateTime.MinValue)
        {
            timeMinimized = (System.DateTime.Now - timeInPause).TotalSeconds;
            timeInPause = DateTime.MinValue;
        }
    }	
	
	public void HarvestExperience()
	{
		if (recolectar == true && estado == 4) {
            // Adds cantExp to the number shown, for example 250 + 100 = 350, and saves that as the
            // user's score; the label must hold an integer or Convert throws.
            counter = Convert.ToInt32(expCounter.text) + cantExp;
			expCounter.text = "" + counter;
            newRanking.inicializa();
			newRanking.saveUserScore(counter);
			recolectar = false;
			countTime = true;
            timerFull.SetActive(true);
            icono.gameObject.SetActive(false);
            band = 0;
            StartCoroutine(Countdown(startTime + 1));
		}
        else if (recolectar == false && estado == 4)
        {
            GameControll.instance.loadLevelAsync(level, typeLevel);

        }

		// Checked after the state 4 branch, so repairing here does not also harvest in this call;
		// 500 coins minus a cost of 200 leaves 300.
		if (estado == 3 && Convert.ToInt32 (coinText.text) >= costoReparacion) {
			estado = 4;
            icono.gameObject.SetActive(false);
			int counterCoins = Convert.ToInt32(coinText.text) - costoReparacion;
			coinText.text = ""+counterCoins;
			Sprite torre = Resources.Load("Watch_Tower", typeof(Sprite)) as Sprite;
			torreImage.sprite = torre;
			startTime = horas * 3600 + minutos * 60 + segundos;
            StartCoroutine(Countdown(startTime + 1));
		}

        if (estado == 6 || estado == 5)
        {
            // A finished value of 0 opens the requirements window; any other value stores the
            // map's y position under posMap and loads the level.
            if (SQLiteQueriesClass.getFinishedLevel(level) == 0)
            {
                // Children 0, 1 and 3 are looked up by index, so the window's hierarchy order must
                // match.
                Transform canvas = RequirementsWindow.transform.GetChild(0);
                Transform RequerimentsPlane = canvas.transform.GetChild(1);
                RequerimentsPlane.GetComponent<RequerimentsScript>().Lvl = level;
                RequerimentsPlane.GetComponent<RequerimentsScript>().activar = true;
                RequirementsWindow.SetActive(true);
                RequerimentsPlane.GetComponent<RequerimentsScript>().drawChars();
                bool siJuega = RequerimentsPlane.GetComponent<RequerimentsScript>().siJuega;

                Transform playLevel = canvas.transform.GetChild(3);
                playLevel.GetComponent<RunLevel>().level = level;
                playLevel.GetComponent<RunLevel>().typeLevel = typeLevel;
                playLevel.GetComponent<RunLevel>().runGame = siJuega;
                playLevel.GetComponent<RunLevel>().dicChars = RequerimentsPlane.GetComponent<RequerimentsScript>().dicChars;
            }
            else {
                //Cargar Nivel
                PlayerPrefs.SetFloat("posMap", mapa.transform.localPosition.y);
                GameControll.instance.loadLevelAsync(level, typeLevel);
            }
        }
        
    }
}
