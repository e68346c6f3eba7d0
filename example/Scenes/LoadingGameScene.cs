using UnityEngine;
using UnityEngine.UI;

namespace Example {
	/// <summary>
	/// Scene 3 "LoadingGame": the loading screen between the map and a level. LoadingGameControll
	/// starts the Game scene loading, fills the slider, shows the level's tutorial and reveals the
	/// play button; the play button's click is LoadingGameControll.runGame
	/// (`click LoadingGameControll runGame`).
	/// </summary>
	public static class LoadingGameScene {

		public static void Build () {
			GameObject canvas = new GameObject("Canvas", typeof(RectTransform));

			// The tutorial images and texts start at scale 0; showImagesCoroutine scales them to 1.
			GameObject imageA = Child(canvas, "ImageA");
			imageA.AddComponent<Image>();
			imageA.transform.localScale = Vector3.zero;

			GameObject imageB = Child(canvas, "ImageB");
			imageB.AddComponent<Image>();
			imageB.transform.localScale = Vector3.zero;

			GameObject shadowText = Child(canvas, "ShadowText");
			shadowText.AddComponent<Text>().text = "";
			shadowText.transform.localScale = Vector3.zero;

			GameObject tutorialText = Child(canvas, "TutorialText");
			tutorialText.AddComponent<Text>().text = "";
			tutorialText.transform.localScale = Vector3.zero;

			// Hidden at scale 0 until the Game scene is ready; then it scales up and beats.
			GameObject playButton = Child(canvas, "PlayButton");
			playButton.AddComponent<Image>();
			playButton.AddComponent<PlayGame>();
			playButton.transform.localScale = Vector3.zero;

			GameObject loader = Child(canvas, "LoaderSlider");
			Slider slider = loader.AddComponent<Slider>();
			slider.minValue = 0;
			slider.maxValue = 1;
			slider.value = 0;

			GameObject loaderText = Child(loader, "LoaderText");
			Text text = loaderText.AddComponent<Text>();
			text.text = "";

			GameObject controll = new GameObject("LoadingGameControll");
			LoadingGameControll lgc = controll.AddComponent<LoadingGameControll>();
			lgc.imageA = imageA.transform;
			lgc.imageB = imageB.transform;
			lgc.playButton = playButton.transform;
			lgc.tutorialText = tutorialText.transform;
			lgc.shadowText = shadowText.transform;
			lgc.loader = slider;
			lgc.loaderText = text;
			AudioClip appear = new AudioClip();
			appear.name = "appear";
			lgc.soundAppear = appear;
		}

		static GameObject Child (GameObject parent, string name) {
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent.transform);
			return go;
		}
	}
}
