/*
 * Loads the scene at build index 1 once delaytime seconds have passed and the countdown coroutine
 * has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
	public float delaytime = 1.0f;

	private bool done = false;
	private float timer;

	void Start ()
	{
		timer = delaytime;
		StartCoroutine ("countdown");
	}

	void Update ()
	{
		timer -= Time.deltaTime;

		if (timer > 0) {
			return;
		}

		if (done)
			SceneManager.LoadScene (1);

	}

	IEnumerator countdown ()
	{
		// done turns true one frame after Start.
		yield return null;
		done = true;
	}
}
