using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Lives on the persistent object of the Splash scene, beside DataBase and SoundControl. Keeps the
/// level and mode chosen on the map, loads the loading screen and the Game scene, and holds the
/// counters of the level in play.
/// </summary>
public class GameControll : MonoBehaviour {

	public static GameControll instance;

	// Capture is the name TowerControll uses for the Conquer mode; both are the same value.
	public enum gamplayType { Conquer, Defend, Free, Capture = Conquer }

	public int level = 1;
	public gamplayType typeGameplay;

	public DataBase dataBase;
	public SoundControl soundControll;
	public GoogleAnalyticsV3 googleAnalytics;
	public TowerControll towerControll;
	public CameraControll cameraControll;

	// Datos del nivel
	public int numChars;
	public int waves;
	public int leftWaves;
	public int leftChars;
	public int winChars;
	public int towerHealt;

	public bool stop;
	public float runTime;
	public float initTime;

	public int coinsCount;
	public int maxCombo;
	public int actualChainCounter;

	// Poderes
	public bool allowOnePush;
	public bool executeOneTile;
	public bool executeAllTiles;

	// Carga asincrona de la escena Game
	public bool sceneReady;
	public AsyncOperation operation;

	void Awake () {
		if(instance == null){
			instance = this;
			DontDestroyOnLoad(gameObject);
			dataBase = GetComponent<DataBase>();
			soundControll = GetComponent<SoundControl>();
			googleAnalytics = GetComponent<GoogleAnalyticsV3>();
			SceneManager.sceneLoaded += OnSceneLoaded;
		}else{
			// Only the first copy persists.
			Destroy(gameObject);
		}
	}

	void OnDestroy () {
		if(instance == this){
			SceneManager.sceneLoaded -= OnSceneLoaded;
		}
	}

	// Runs after the scene's Awake and OnEnable and before its Start.
	void OnSceneLoaded (Scene scene, LoadSceneMode mode) {
		if(scene.name == "Game"){
			towerControll = FindObjectOfType<TowerControll>();
			cameraControll = FindObjectOfType<CameraControll>();

			if(typeGameplay == gamplayType.Conquer){
				numChars = (int)dataBase.getDataForLevelConquer("numChars");
				waves = (int)dataBase.getDataForLevelConquer("waves");
			}else{
				numChars = (int)dataBase.getDataForLevelDefend("numChars");
				waves = (int)dataBase.getDataForLevelDefend("waves");
				towerHealt = (int)dataBase.getDataForLevelDefend("towerHealt");
			}

			leftWaves = waves;
			leftChars = numChars;
			winChars = 0;
			stop = false;
			initTime = Time.time;
			runTime = 0;
			maxCombo = 0;
			actualChainCounter = 0;
			allowOnePush = false;
			resetPowerUps();
		}
	}

	void Update () {
		if(towerControll != null && !stop){
			runTime = Time.time - initTime;

			if(typeGameplay == gamplayType.Conquer){
				// leftChars only falls on a death here, so every troop is done once the dead
				// and the winners add up to numChars.
				if(leftChars - winChars <= 0 || runTime > 180){
					stop = true;
				}
			}else{
				if(leftChars <= 0 || winChars >= towerHealt || runTime > 180){
					stop = true;
				}
			}
		}
	}

	// Desde el mapa: guarda el nivel y abre la pantalla de carga.
	public void loadLevelAsync (int lvl, string type) {
		level = lvl;
		typeGameplay = (gamplayType)System.Enum.Parse(typeof(gamplayType), type);
		SceneManager.LoadScene("LoadingGame");
	}

	// Desde la pantalla de carga: carga Game sin activarla.
	public void loadLevelAsync (int lvl, gamplayType type) {
		level = lvl;
		typeGameplay = type;
		sceneReady = false;
		operation = SceneManager.LoadSceneAsync("Game");
		operation.allowSceneActivation = false;
		StartCoroutine(waitSceneCoroutine());
	}

	IEnumerator waitSceneCoroutine () {
		// Progress stops at 0.9 while activation is held.
		while(operation.progress < 0.9f){
			yield return null;
		}
		sceneReady = true;
	}

	public void activeAsyncLoadedScene () {
		operation.allowSceneActivation = true;
	}

	public bool powerUps () {
		return executeOneTile || executeAllTiles;
	}

	public void resetPowerUps () {
		executeOneTile = false;
		executeAllTiles = false;
	}

	public void GA_levelPlayed () {
		googleAnalytics.LogEvent("Level", "Played", "Level " + level, level);
	}
}
