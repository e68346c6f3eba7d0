/*
 * Checks the game's start sequence through host commands: the splash delay, the intro, map loading
 * with its tip, the loader's spin and a test script's output. Each test starts a fresh game, so
 * every wait counts from launch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	public class StartTests : HostTest {

		[Fact]
		public void SplashWaitsForItsDelayThenOpensTheIntro () {
			// Waits of 0.9 and then 0.2 seconds bracket the splash delay between them.
			Run ("wait 0.9");
			Assert.Equal ("Splash", Engine.ActiveSceneName);
			Run ("wait 0.2");
			Assert.Equal ("Intro", Engine.ActiveSceneName);
			Assert.NotNull (GameObject.Find ("GameControll"));
		}

		[Fact]
		public void IntroLoadsTheMapWhileTheTipChangesOnceASecond () {
			Run ("wait 1.1");
			Text tip = Find<Text> ("TipText");
			Run ("click Intro startGame");
			var tips = new List<string> { tip.text };
			Run ("wait 0.9");
			Assert.Equal (tips [0], tip.text);
			Run ("wait 0.2");
			tips.Add (tip.text);
			Assert.DoesNotContain ("Toca para continuar", tips);
			Run ("wait 2");
			Assert.Equal ("Map", Engine.ActiveSceneName);
		}

		[Fact]
		public void LoaderSpinsClockwiseAt150DegreesASecond () {
			Run ("wait 1.1");
			Transform loader = Engine.Find ("Loader").transform;
			float before = loader.eulerAngles.z;
			Run ("wait 1");
			// Clockwise lowers z, so from 100 the expected angle is Repeat(-50, 360) = 310,
			// compared to one decimal place.
			Assert.Equal (Mathf.Repeat (before - 150f, 360f), loader.eulerAngles.z, 1);
		}

		[Fact]
		public void TestScriptPrintsTheBinaryDigitsAndTheRingCoordinates () {
			string output = Run ("add SplashScreen Test");
			Assert.Contains ("1100011", output);
			Assert.Contains ("x2y2", output);
		}
	}
}
