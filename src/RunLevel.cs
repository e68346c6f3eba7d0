using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The requirements window's play button. TimerHarvest, TorreGemaScript, BarScript and
/// BuyCharMiniStore set its fields; its click is playLevel.
/// </summary>
public class RunLevel : MonoBehaviour {

	public int level;
	public string typeLevel;
	public bool runGame;
	public Dictionary<string,int> dicChars;

	public void playLevel(){
		if(!runGame)
			return;

		// Las tropas requeridas se descuentan de las guardadas.
		foreach(KeyValuePair<string,int> personaje in dicChars){
			SQLiteQueriesClass.setChar(personaje.Key, SQLiteQueriesClass.getCantChars(personaje.Key) - personaje.Value);
		}

		GameControll.instance.loadLevelAsync(level, typeLevel);
	}
}
