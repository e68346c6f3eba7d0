/*
 * Loads the Map scene in the background when startGame is called, showing a random loading message
 * on textIntro each second until the load finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TapToContinue : MonoBehaviour {
	[HideInInspector]
	public AsyncOperation operation;
	[HideInInspector]
	public bool sceneReady = false;
	public Text textIntro;
	string[] options = new string[]{
		"Barriendo bloques de la torre.",
		"Grua subiendo los Cristales.",
		"Alimentando a los programadores.",
		"Recargando combustible de los Goblins.",
		"Tuercas de las arañas ajustadas.",
		"Escondiendo créditos del juego.",
		"Preparando dosis de cafeina."
	};

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void startGame(){
		StartCoroutine (loadAsync ("Map"));

	}


	IEnumerator loadAsync(string levelName){
		operation = SceneManager.LoadSceneAsync (levelName);

		while (!operation.isDone) {
			// Random.Range with int arguments excludes the upper bound, so rand is 0 to 6 for the
			// seven messages; repeats are possible.
			int rand = UnityEngine.Random.Range (0, options.Length);
			textIntro.text=options[rand];
			yield return new WaitForSeconds (1.0f);
			
		}
		sceneReady = true;
	}
}
