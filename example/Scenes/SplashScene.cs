/*
 * Builds the splash scene. It makes a splash object with a one-second delay and the GameControll
 * object that carries DataBase, GoogleAnalyticsV3 and SoundControl, which GameControll reads from
 * its own object. Each SoundControl slot is filled with clips that carry only a name.
 */
using UnityEngine;

namespace Example {
	/// <summary>
	/// Scene 0: the splash, and the object that persists through every scene (GameControll with
	/// DataBase and SoundControl).
	/// </summary>
	public static class SplashScene {
		public static void Build () {
			GameObject splash = new GameObject ("SplashScreen");
			splash.AddComponent<SplashScreen> ().delaytime = 1.0f;

			GameObject control = new GameObject ("GameControll");
			control.AddComponent<GameControll> ();
			control.AddComponent<DataBase> ();
			control.AddComponent<GoogleAnalyticsV3> ();
			// Clip arrays are numbered from 1; for example, comboSounds holds combo1 to combo5.
			SoundControl sound = control.AddComponent<SoundControl> ();
			sound.coinSounds = Clips ("coin", 3);
			sound.starSounds = Clips ("star", 3);
			sound.comboSounds = Clips ("combo", 5);
			sound.soundOnStatic = Clip ("static");
			sound.soundOnOpenClose = Clip ("openClose");
			sound.soundOnDestroy = Clip ("destroy");
			sound.selectionAudioScale = Clips ("scale", 8);
			sound.freezeSound = Clip ("freeze");
			sound.unFreezeSound = Clip ("unFreeze");
			sound.reverseSound = Clip ("reverse");
			sound.slowDownSound = Clip ("slowDown");
			sound.speedUpSound = Clip ("speedUp");
			sound.chainSound = Clip ("chain");
			sound.swapSound = Clip ("swap");
			sound.buttonSound = Clip ("button");
		}

		static AudioClip Clip (string name) {
			AudioClip clip = new AudioClip ();
			clip.name = name;
			return clip;
		}

		static AudioClip[] Clips (string name, int count) {
			AudioClip[] clips = new AudioClip[count];
			// A count of 3 with name "star" gives star1, star2 and star3.
			for (int i = 0; i < count; i++)
				clips [i] = Clip (name + (i + 1));
			return clips;
		}
	}
}
