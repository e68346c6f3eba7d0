/*
 * These tests drive the game through the host's Run commands and check the active scene and the
 * fields of the shared GameControll. A level is normally reached in a fixed order: load Map, press
 * a level-menu button with "gui", wait on the LoadingGame screen until it is ready, then click
 * runGame to enter Game. The tests check that the level and mode chosen on the map survive that
 * path. They also check that the counters are rebuilt from the database for each new level.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	/// <summary>
	/// The way from the map's level menu through the loading screen into a level.
	/// </summary>
	public class FlowTests : HostTest {

		/// <summary>
		/// Reads GameControll.instance on every access, so after each scene load it returns
		/// whichever instance is current. The Splash test relies on this when it compares gc with a
		/// reference captured earlier.
		/// </summary>
		static GameControll gc { get { return GameControll.instance; } }

		[Fact]
		public void LevelMenuClickOpensThatLevelsLoadingScreen () {
			// A click that no control takes is dropped, not kept for the menu.
			Assert.Contains ("no control L1", Run ("gui L1"));
			Run ("load Map", "wait 0.1");
			Assert.Equal ("Map", Engine.ActiveSceneName);
			Run ("gui L15");
			// The label is not the level: "L15" sends level 29.
			Assert.Equal ("LoadingGame", Engine.ActiveSceneName);
			Assert.Equal (29, gc.level);
			Assert.Equal (GameControll.gamplayType.Conquer, gc.typeGameplay);
			// The second row repeats the labels: its "L1" sends level 30.
			Run ("load Map", "gui L1 2");
			Assert.Equal ("LoadingGame", Engine.ActiveSceneName);
			Assert.Equal (30, gc.level);
		}

		[Fact]
		public void LoadingScreenFillsShowsTheTutorialAndRunGameStartsTheLevel () {
			// At 1.5 s the screen is still mid-load: the slider is below 1, sceneReady is false
			// and the play button is scaled to zero.
			Run ("load Map", "gui L1", "wait 1.5");
			Slider loader = Find<Slider> ("LoaderSlider");
			Assert.True (loader.value < 1);
			Assert.Equal ("cargando ...", Find<Text> ("LoaderSlider/LoaderText").text);
			Assert.Equal ("tc1a", Find<Image> ("ImageA").sprite.name);
			Assert.Equal (gc.dataBase.getTextForTutorial ("tc1a"), Find<Text> ("TutorialText").text);
			Assert.False (gc.sceneReady);
			Assert.Equal (Vector3.zero, Engine.Find ("PlayButton").transform.localScale);

			// With 4.5 s elapsed in all, loading has finished. The other tests use the same total
			// ("wait 4.5", or 1.5 + 3) before they click runGame.
			Run ("wait 3");
			Assert.True (gc.sceneReady);
			Assert.True (loader.value >= 1);
			Assert.Equal ("listo", Find<Text> ("LoaderSlider/LoaderText").text);
			Assert.Equal (Vector3.one, Engine.Find ("ImageA").transform.localScale);
			Assert.NotEqual (Vector3.zero, Engine.Find ("PlayButton").transform.localScale);
			Assert.Equal ("LoadingGame", Engine.ActiveSceneName);

			// runGame is only clicked after sceneReady is true, and it moves to Game with the
			// level and mode chosen on the map.
			Run ("click LoadingGameControll runGame", "wait 0.2");
			Assert.Equal ("Game", Engine.ActiveSceneName);
			Assert.Equal (1, gc.level);
			Assert.Equal (GameControll.gamplayType.Conquer, gc.typeGameplay);
			Assert.NotNull (gc.towerControll);
			// The level's counts come from the database's Conquer data and are cast to int for
			// comparison with the GameControll fields.
			Assert.Equal ((int)gc.dataBase.getDataForLevelConquer ("numChars"), gc.numChars);
			Assert.Equal ((int)gc.dataBase.getDataForLevelConquer ("waves"), gc.waves);
			Assert.False (gc.stop);
		}

		[Fact]
		public void DefendFlagOpensLevelOneInDefendWithItsTutorialAndTowerHealth () {
			// Setting the Defend flag on the map's LevelControl is enough to reach LoadingGame at
			// level 1, with no gui click.
			Run ("load Map", "set LevelControl LevelControl.defendStage true");
			Assert.Equal ("LoadingGame", Engine.ActiveSceneName);
			Assert.Equal (1, gc.level);
			Assert.Equal (GameControll.gamplayType.Defend, gc.typeGameplay);

			Run ("wait 1.5");
			// Defend skips the "tc" list and shows level 1's "td" tutorial.
			Assert.Equal ("td1a", Find<Image> ("ImageA").sprite.name);
			Assert.Equal (gc.dataBase.getTextForTutorial ("td1a"), Find<Text> ("TutorialText").text);

			Run ("wait 3", "click LoadingGameControll runGame", "wait 0.2");
			Assert.Equal ("Game", Engine.ActiveSceneName);
			Assert.Equal ((int)gc.dataBase.getDataForLevelDefend ("numChars"), gc.numChars);
			Assert.Equal ((int)gc.dataBase.getDataForLevelDefend ("waves"), gc.waves);
			Assert.Equal ((int)gc.dataBase.getDataForLevelDefend ("towerHealt"), gc.towerHealt);
		}

		[Fact]
		public void ConquerLevelOutsideTheTcListShowsItsTdTutorial () {
			// Menu label L6 maps to level 10.
			Run ("load Map", "gui L6", "wait 1.5");
			Assert.Equal (10, gc.level);
			Assert.Equal (GameControll.gamplayType.Conquer, gc.typeGameplay);
			Assert.Equal ("td10a", Find<Image> ("ImageA").sprite.name);
		}

		[Fact]
		public void LevelWithoutTutorialLeavesItsImagesHidden () {
			// L10 maps to level 19. Waiting 2.5 s goes past the 1.5 s at which other levels
			// already show their tutorial sprite.
			Run ("load Map", "gui L10", "wait 2.5");
			Assert.Equal (19, gc.level);
			Assert.Null (Find<Image> ("ImageA").sprite);
			Assert.Equal (Vector3.zero, Engine.Find ("ImageA").transform.localScale);
		}

		[Fact]
		public void LaterSplashCopyOfGameControllRemovesItselfSoTheFirstPersists () {
			GameControll first = gc;
			// Loading Splash again brings in another GameControll. The count over Engine.Objects
			// below checks that only one is left, and that it still holds level 9 from the L5
			// click.
			Run ("load Map", "gui L5", "load Splash", "wait 0.1");
			Assert.Same (first, gc);
			Assert.Equal (9, gc.level);
			int copies = 0;
			foreach (GameObject go in Engine.Objects)
				if (go.GetComponent<GameControll> () != null)
					copies++;
			Assert.Equal (1, copies);
		}

		[Fact]
		public void SecondLevelResetsTheCountersOfTheFirst () {
			// The fields set by hand below stand for a level left half played. The second level,
			// entered the same way, must start from fresh values.
			Run ("load Map", "gui L1", "wait 4.5", "click LoadingGameControll runGame", "wait 0.2");
			gc.stop = true;
			gc.winChars = 3;
			gc.executeOneTile = true;
			Run ("load Map", "gui L5", "wait 4.5", "click LoadingGameControll runGame", "wait 0.2");
			Assert.Equal ("Game", Engine.ActiveSceneName);
			Assert.Equal (9, gc.level);
			Assert.False (gc.stop);
			Assert.Equal (0, gc.winChars);
			// powerUps() is expected to be false after the second level starts.
			Assert.False (gc.powerUps ());
			Assert.Equal ((int)gc.dataBase.getDataForLevelConquer ("numChars"), gc.numChars);
		}
	}
}
