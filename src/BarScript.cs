/*
 * Runs a troop-production timer for one character. Progress shows in the Healt image's fill and
 * the stored count shows in cantChar as count/max. The name of nameChar keys every
 * SQLiteQueriesClass read and write. Start launches the Countdown coroutine when the character is
 * unlocked and below storage, and each finished cycle adds one troop and starts the next. Losing
 * focus stops the coroutine; regaining focus credits the whole cycles spent away before resuming
 * the partial one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BarScript : MonoBehaviour
{
		[SerializeField] private Image
				Healt;
	private float timeUp = 1f;
		[SerializeField] private Transform
				nameChar;
		[SerializeField] private Text
				cantChar;
		[SerializeField] private int
				horas;
		[SerializeField] private int
				minutos;
		[SerializeField] private int
				segundos;
		[SerializeField] private int
				maxStorage;
		private float			factor;
		private int				contador;
		private float           startTime;
		private bool            wasPaused = false;
		private float           secondsPaused;
		private float           healtInPause;
		private bool			cortinaTrabajando = true;
	private float			secondsAway;
	private float 			secondsLeftInCycle;
	public GameObject reqs;
	public GameObject closeReqBtn;
	public GameObject runButton;
		

		void Start ()
		{
		// A result of 1 means unlocked; anything else shows the shadow portrait and a count of 0
		// instead of starting a timer.
		if (SQLiteQueriesClass.isUnlocked (nameChar.name) == 1) {
						if (!wasPaused) {
								startTime = (horas * 3600) + (minutos * 60) + segundos;
						} else {
								startTime = secondsAway;
						}
						contador = SQLiteQueriesClass.getCantChars (nameChar.name);
						maxStorage = SQLiteQueriesClass.getMaxStorage (nameChar.name);
						// At or above maxStorage no countdown starts, so the bar stays as it is
						// until a count is freed.
						if (contador < maxStorage) {
							cortinaTrabajando = true;
								StartCoroutine (Countdown(startTime+1));
						}
				} else {
				
						string imge = "Portraits_Menu_v2/" + nameChar.name + "Shadow";
						Sprite newbackground = Resources.Load (imge, typeof(Sprite)) as Sprite;
						Healt.sprite = newbackground;
						cantChar.text = "0";
			
				}
		}

		void Update ()
		{
		}

	    // This will be called on many occasions- Using as a response to pausing a game.
	private void OnApplicationFocus (bool hasFocus)
		{
				// Was paused
				if (hasFocus) {
						// Time away is measured from the Time.time stored when focus was lost.
						secondsAway = Time.time - secondsPaused;					
				// Only a timer that focus loss stopped is rebuilt here, which keeps a running
				// Countdown from being started twice.
				if(!cortinaTrabajando){
						if (SQLiteQueriesClass.isUnlocked (nameChar.name) == 1) {
								startTime = (horas * 3600) + (minutos * 60) + segundos;
								contador = SQLiteQueriesClass.getCantChars (nameChar.name);
								maxStorage = SQLiteQueriesClass.getMaxStorage (nameChar.name);
								timeUp = 1f;
								// Whole periods elapsed become troops: 400 s away at 150 s each
								// adds 2, and the next comes 50 s later. If that would reach
								// maxStorage, storage is filled and no countdown restarts.
								if (contador+(int)(secondsAway/startTime) < maxStorage) {
								contador = contador + (int)(secondsAway/startTime);
								SQLiteQueriesClass.setChar(nameChar.name, contador);
								cantChar.text = string.Empty + contador + "/" + maxStorage;
								// Seconds left of the cycle under way.
								secondsLeftInCycle = startTime - secondsAway % startTime ;
						
								// With the 400 s, 150 s example, timeUp becomes 1 + 100 = 101 and
								// the fill about 101/151 ≈ 0.67. The resumed Countdown then runs
								// 50 s more, bringing timeUp to 151.
								timeUp= timeUp+(startTime - secondsLeftInCycle);						
					Healt.fillAmount = factor * timeUp;
								cortinaTrabajando = true;
					StartCoroutine (Countdown(secondsLeftInCycle+1));
				}else{
					// Storage is filled, and cortinaTrabajando stays false, so the next return of
					// focus repeats this check.
					SQLiteQueriesClass.setChar(nameChar.name, maxStorage);
					cantChar.text = string.Empty + maxStorage + "/" + maxStorage;
					return;
				}
						} else {				
					
						string imge = "Portraits_Menu_v2/" + nameChar.name + "Shadow";
						Sprite newbackground = Resources.Load (imge, typeof(Sprite)) as Sprite;
						Healt.sprite = newbackground;
						cantChar.text = "0";
					
				}
				
					}
				}else{
					secondsPaused = Time.time;
					healtInPause = Healt.fillAmount;
					// Stops Countdown so no time counts while away; the gap is credited from
					// secondsAway instead.
					StopAllCoroutines ();
					cortinaTrabajando = false;
				}
		}
	 private IEnumerator Countdown(float secondsLeft){
		// One over the whole period plus 1, so the fill reaches 1 as the loop ends, also for a cycle
		// resumed with timeUp past 1. A period of 150 gives about 0.0066 per second.
		factor = 1/(startTime+1f);
		while(secondsLeft > 1)
		{ 
			
			secondsLeft -= Time.deltaTime;
			timeUp = timeUp + Time.deltaTime;
			yield return null;
			System.TimeSpan thms = System.TimeSpan.FromSeconds(secondsLeft);
			string hours = thms.Hours.ToString();
			string minutes = thms.Minutes.ToString();
			string seconds = thms.Seconds.ToString();
			

			Healt.fillAmount = factor * timeUp;
			if (System.Convert.ToInt32(seconds) < 10) {
				seconds = "0" + seconds;
			}
			if (System.Convert.ToInt32(minutes) < 10) {
				minutes = "0" + minutes;
			}
			if (System.Convert.ToInt32(hours) < 10) {
				hours = "0" + hours;
			}
		}
		// The base for the increment is re-read from the database, not taken from the field.
		contador = SQLiteQueriesClass.getCantChars (nameChar.name);
		contador++;
		SQLiteQueriesClass.setChar(nameChar.name, contador);
		cantChar.text = string.Empty + contador + "/" + maxStorage;
		// The cast truncates toward zero, so this holds when secondsLeft ended between -1 and 1.
		// When storage reaches max, no new cycle starts.
		if(((int)secondsLeft) == 0 && contador < maxStorage){
			Healt.fillAmount = 0;
			startTime = (horas * 3600) + (minutos * 60) + segundos;
			timeUp = 1f;
			StartCoroutine (Countdown (startTime+1));
			// Refreshes the requirements panel for the new count and copies its siJuega and
			// dicChars onto the RunLevel of runButton.
			reqs.GetComponent<RequerimentsScript>().activar=true;
			closeReqBtn.GetComponent<CloseReqs>().rezise();
			reqs.GetComponent<RequerimentsScript>().drawChars();
			runButton.GetComponent<RunLevel>().runGame = reqs.GetComponent<RequerimentsScript>().siJuega;
			runButton.GetComponent<RunLevel>().dicChars = reqs.GetComponent<RequerimentsScript>().dicChars;
		}
	}
}
