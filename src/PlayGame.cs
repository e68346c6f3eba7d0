using UnityEngine;
using System.Collections;

/// <summary>
/// The loading screen's play button. Its click is LoadingGameControll.runGame; this only makes it
/// beat once LoadingGameControll has shown it.
/// </summary>
public class PlayGame : MonoBehaviour {

	public void beatCoroutine(){
		Hashtable args = new Hashtable();
		// A looping pulse that grows by 0.2 on x and y, every 0.5 s after a 1 s delay.
		args.Add("amount", new Vector3(0.2f,0.2f,0));
		args.Add("delay", 1f);
		args.Add("looptype",iTween.LoopType.loop);
		args.Add("time", 0.5f);
		iTween.PunchScale(gameObject, args);
	}
}
