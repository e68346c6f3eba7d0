/*
 * These tests drive the Map scene through the host and check what it draws. As MapStrip scrolls,
 * its three pages are recycled and its sections load or drop their sprites. A smaller canvas
 * scales both maps, and the strip returns to its start position or to where it was left. Tower
 * tiles drawn by SetStatusTower, TorreGemaScript and TimerHarvest move through numbered estado
 * values; a raid timer, coins from a video and harvested experience move them along. Some tests
 * first save a level's status with SQLiteQueriesClass.setStatusLevel (status, level) and only then
 * load the Map, so the tiles read that status when they are drawn.
 */
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp.game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	/// <summary>
	/// The world map: its pages, sections, scale and start position, and the tower tiles.
	/// </summary>
	public class MapTests : HostTest {

		/// <summary>
		/// Returns null rather than a name when the Image holds no sprite, so an unloaded section
		/// can be checked with Assert.Null.
		/// </summary>
		static string SpriteOf (string path) {
			Sprite sprite = Find<Image> (path).sprite;
			return sprite == null ? null : sprite.name;
		}

		/// <summary>
		/// Uses activeSelf, the object's own flag, so a child reads active even when a parent is
		/// hidden.
		/// </summary>
		static bool Active (string path) {
			return Engine.Find (path).activeSelf;
		}

		static float StripY { get { return Engine.Find ("MapStrip").transform.localPosition.y; } }

		// Sprite, then world y, of MapPage1..3.
		static string Pages () {
			// Builds the string in MapPage1, MapPage2, MapPage3 order, not by height. For example,
			// "0@-2120 2@2200 1@40" says MapPage1 shows sprite 0 at y -2120. Pages sit 2160 apart.
			string pages = "";
			for (int i = 1; i <= 3; i++)
				pages += SpriteOf ("MapPage" + i) + "@" + Engine.Find ("MapPage" + i).transform.position.y + " ";
			return pages.Trim ();
		}

		[Fact]
		public void ScrollingUpMovesTheBottomPageOnTopWithTheNextSpriteAndDownUndoesIt () {
			Run ("load Map", "wait 0.05");
			// Page 2 on top, page 1 in view, page 0 below.
			Assert.Equal ("0@-2120 2@2200 1@40", Pages ());
			// The strip starts at -500, so this moves it 1500 down, and page 2 drops by the same
			// amount, 2200 to 700. Page 1 would fall to -3620, so it is moved to the top at 700 +
			// 2160 = 2860 with sprite 3.
			Run ("set MapStrip RectTransform.localPosition 0,-2000,0", "wait 0.05");
			Assert.Equal ("3@2860 2@700 1@-1460", Pages ());
			// Another 2160 down: page 2 goes to -1460, and page 3 jumps from the bottom to the top
			// with sprite 4.
			Run ("set MapStrip RectTransform.localPosition 0,-4160,0", "wait 0.05");
			Assert.Equal ("3@700 2@-1460 4@2860", Pages ());

			Run ("set MapStrip RectTransform.localPosition 0,-2000,0", "wait 0.05");
			Assert.Equal ("3@2860 2@700 1@-1460", Pages ());
			// Zero is 500 above the -500 start, so each page sits 500 higher than at load: -2120
			// becomes -1620.
			Run ("set MapStrip RectTransform.localPosition 0,0,0", "wait 0.05");
			Assert.Equal ("0@-1620 2@2700 1@540", Pages ());
		}

		[Fact]
		public void SectionsInViewLoadTheirSpriteAndThoseOutOfViewDropIt () {
			// changeMap does not set the sprite on the click itself; it appears only after the
			// short wait.
			Run ("load Map", "click MapSections changeMap");
			Assert.Null (SpriteOf ("Seccion1"));
			Run ("wait 0.2");
			Assert.Equal ("Seccion1", SpriteOf ("Seccion1"));
			Assert.Null (SpriteOf ("Seccion2"));

			// Moving down 1080 brings Seccion2 into view; Seccion1, now out of view, drops its
			// sprite.
			Run ("set MapSections RectTransform.localPosition 0,-1080,0", "click MapSections changeMap", "wait 0.2");
			Assert.Null (SpriteOf ("Seccion1"));
			Assert.Equal ("Seccion2", SpriteOf ("Seccion2"));
			Assert.Null (SpriteOf ("Seccion3"));
		}

		[Fact]
		public void HalfWidthCanvasHalvesBothMapsAndTheStartPosition () {
			Run ("load Map", "set MapCanvas RectTransform.sizeDelta 960,540", "wait 0.05");
			Transform strip = Engine.Find ("MapStrip").transform;
			Assert.Equal (new Vector3 (0.5f, 0.5f, 0), strip.localScale);
			// MapPosition put the strip at -500 first; SetScale scales that too.
			Assert.Equal (-250, strip.localPosition.y);
			Assert.Equal (new Vector3 (0.5f, 0.5f, 0), Engine.Find ("MapSections").transform.localScale);
		}

		[Fact]
		public void MapStartsAtStartPosUntilALevelIsPlayedThenComesBackWhereItWasLeft () {
			// With no level played, the strip takes MapStartPos's local position.
			Run ("load Map", "wait 0.05");
			Assert.Equal (Engine.Find ("MapStartPos").transform.localPosition, Engine.Find ("MapStrip").transform.localPosition);

			// Level 2 played (TowerControll.Start stores 6); its open tile now loads it at once and
			// keeps the scroll.
			SQLiteQueriesClass.setStatusLevel (6, 2);
			Run ("set MapStrip RectTransform.localPosition 0,-2000,0", "set Torre1 TimerHarvest.estado 6", "click Torre1 HarvestExperience");
			Assert.Equal ("LoadingGame", Engine.ActiveSceneName);
			Assert.Equal (2, GameControll.instance.level);

			// The strip comes back at -2000, and the pages match the layout shown earlier at
			// -2000.
			Run ("load Map", "wait 0.05");
			Assert.Equal (-2000, StripY);
			Assert.Equal ("3@2860 2@700 1@-1460", Pages ());
		}

		[Fact]
		public void TowerTileDrawsEachStateAndShowsItsStars () {
			Run ("load Map", "wait 0.05");
			// estado: tower sprite, tower shown, icon sprite, icon shown, stars shown.
			string[] looks = {
				"TorreNormal1 False martillo True False",
				"TorreNormal1 True swords True True",
				"TorreDestruida1 True martillo True True",
				"TorreNormal1 True money_icon False True",
				"TorreSiguiente1 True money_icon False True",
				"TorreNormal1 True money_icon False True"
			};
			// Index estado - 1 picks the expected look. For estado 1 the tower image is disabled
			// and the stars are hidden.
			for (int estado = 1; estado <= 6; estado++) {
				Run ("set Torre1 SetStatusTower.estado " + estado, "click Torre1 setStatus");
				string look = SpriteOf ("Torre1/Torre1Image") + " " + Find<Image> ("Torre1/Torre1Image").enabled + " "
					+ SpriteOf ("Torre1/Torre1Image/Torre1Icon") + " " + Active ("Torre1/Torre1Image/Torre1Icon") + " "
					+ Active ("Torre1/StarsCounter");
				Assert.Equal (looks [estado - 1], look);
				// Torre1's Timer stays hidden in every state, unlike Torre2's raid timer.
				Assert.False (Active ("Torre1/Timer"));
			}

			// SetStars n activates the star children up to n; children 1 to 3 are checked here.
			Run ("click Torre1/StarsCounter SetStars 2");
			Assert.True (Active ("Torre1/StarsCounter/1") && Active ("Torre1/StarsCounter/2"));
			Assert.False (Active ("Torre1/StarsCounter/3"));
			Run ("click Torre1/StarsCounter SetStars 0");
			Assert.False (Active ("Torre1/StarsCounter/1") || Active ("Torre1/StarsCounter/2"));
		}

		[Fact]
		public void GemLevelsUseGemSpritesAndAStateBelowTwoStartsLocked () {
			// Reading estado back as 1 shows that a value below two is replaced by the locked
			// state, with the image and StarsEmpty hidden.
			Run ("load Map", "set Torre1 SetStatusTower.estado 0");
			Assert.Equal (1, Find<SetStatusTower> ("Torre1").estado);
			Assert.False (Find<Image> ("Torre1/Torre1Image").enabled);
			Assert.False (Active ("Torre1/StarsEmpty"));

			// For level 5, estado 5 uses the gem variant TorreGemaSiguiente1 where level 1 showed
			// TorreSiguiente1, and the gem child is enabled.
			Run ("set Torre1 SetStatusTower.level 5", "set Torre1 SetStatusTower.estado 5", "click Torre1 setStatus");
			Assert.Equal ("TorreGemaSiguiente1", SpriteOf ("Torre1/Torre1Image"));
			Assert.True (Find<Image> ("Torre1/Torre1Image/Torre1Gema").enabled);
			Assert.Equal ("Gema", SpriteOf ("Torre1/Torre1Image/Torre1Gema"));
		}

		// Level 1's tower has no gem child: estado 6 draws it all the same.
		[Fact]
		public void OpenLevelOneTileWithoutAGemIsDrawn () {
			// The tile is built by hand with the image disabled and no gem child. Engine.Find then
			// reaches it by path like any scene object.
			GameObject tile = new GameObject ("Tile");
			GameObject image = new GameObject ("TileImage");
			image.AddComponent<Image> ().enabled = false;
			image.transform.SetParent (tile.transform);
			new GameObject ("TileIcon").AddComponent<Image> ().transform.SetParent (image.transform);
			new GameObject ("StarsCounter").transform.SetParent (tile.transform);
			new GameObject ("StarsEmpty").transform.SetParent (tile.transform);
			SetStatusTower status = tile.AddComponent<SetStatusTower> ();
			status.level = 1;
			status.estado = 6;
			status.setStatus ();
			Assert.True (image.GetComponent<Image> ().enabled);
			Assert.True (Active ("Tile/StarsCounter"));
		}

		// Frames stop while the app is minimized; the time away still counts.
		[Fact]
		public void TimeMinimizedShortensTheRaidCountdown () {
			// While paused, 2 s of real time pass with no frames. The countdown must count them
			// for estado 3 to be reached after only 8.5 s of waiting.
			Run ("load Map", "wait 0.05", "pause true");
			System.Threading.Thread.Sleep (2000);
			Run ("pause false", "focus true", "wait 8.5");
			Assert.Equal (3, Find<TorreGemaScript> ("Torre2").estado);
		}

		[Fact]
		public void RaidedTileFallsToRuinIsRepairedWithCoinsHarvestsAndOpens () {
			// Saved scores and sent notifications are counted first, so the checks below compare
			// against these starting counts.
			List<Game.Score> scores = ScoreBoardService.SavedScores.GetValueOrDefault ("TowerTroopers", new List<Game.Score> ());
			int savedBefore = scores.Count;
			int sentBefore = LocalNotification.Sent.Count;
			Run ("load Map", "wait 0.05");
			TorreGemaScript gema = Find<TorreGemaScript> ("Torre2");
			Assert.Equal ("swords", SpriteOf ("Torre2/Torre2Image/Torre2Icon"));
			Assert.True (Active ("Torre2/Timer"));

			Run ("wait 11");
			Assert.Equal (3, gema.estado);
			Assert.Equal ("TorreDestruida1", SpriteOf ("Torre2/Torre2Image"));
			Assert.Equal ("martillo", SpriteOf ("Torre2/Torre2Image/Torre2Icon"));
			Assert.False (Active ("Torre2/Timer"));

			// No coins: the tap changes nothing.
			Run ("click Torre2 HarvestExperience");
			Assert.Equal (3, gema.estado);
			Assert.Equal ("0", Find<Text> ("CoinsText").text);

			// A video adds 250 coins, and 200 remain after the tap, so the repair cost 50.
			Run ("click VideoAd ShowAd", "click Torre2 HarvestExperience");
			Assert.Equal (4, gema.estado);
			Assert.Equal ("200", Find<Text> ("CoinsText").text);
			Assert.Equal ("Watch_Tower", SpriteOf ("Torre2/Torre2Image"));
			Assert.True (Active ("Torre2/Timer"));

			// After 22 s the harvest is ready: exactly one local notification has been sent and
			// the icon shows.
			Run ("wait 22");
			Assert.Equal (sentBefore + 1, LocalNotification.Sent.Count);
			Assert.True (Active ("Torre2/Torre2Image/Torre2Icon"));
			Run ("click Torre2 HarvestExperience");
			Assert.Equal ("100", Find<Text> ("ExpText").text);
			scores = ScoreBoardService.SavedScores ["TowerTroopers"];
			Assert.Equal (savedBefore + 1, scores.Count);
			Assert.Equal (100, scores [scores.Count - 1].GetValue ());
			Assert.True (Active ("Torre2/Timer"));

			// cheat moves the tile straight to estado 6.
			Run ("set Torre2 TorreGemaScript.cheat true", "wait 0.1");
			Assert.Equal (6, gema.estado);
			Assert.Equal ("TorreSinGema1", SpriteOf ("Torre2/Torre2Image"));
			Run ("click Torre2 HarvestExperience");
			Assert.True (Active ("Torre2Reqs"));
			RunLevel play = Find<RunLevel> ("Torre2Reqs/Torre2ReqsPlay");
			Assert.Equal (5, play.level);
			Assert.True (play.runGame);
		}

		[Fact]
		public void OpenTileShowsTheWindowUntilItsOwnLevelIsPlayedThenLoadsIt () {
			// The saved status 6 is for level 5, not level 2. So Torre1 (level 2) opens its
			// window, while Torre2 (level 5) loads at once.
			SQLiteQueriesClass.setStatusLevel (6, 5);
			Run ("load Map", "set Torre1 TimerHarvest.estado 6", "click Torre1 HarvestExperience");
			Assert.Equal ("Map", Engine.ActiveSceneName);
			Assert.True (Active ("Torre1Reqs"));
			RunLevel play = Find<RunLevel> ("Torre1Reqs/Torre1ReqsCanvas/Torre1ReqsPlay");
			Assert.Equal (2, play.level);
			Assert.True (play.runGame);

			Run ("set Torre2 TorreGemaScript.cheat true", "wait 0.1", "click Torre2 HarvestExperience");
			Assert.Equal ("LoadingGame", Engine.ActiveSceneName);
			Assert.Equal (5, GameControll.instance.level);
		}

		[Fact]
		public void RuinTileWithTimerHarvestRepairsAndHarvestsIntoTheSharedExperience () {
			Run ("load Map", "click VideoAd ShowAd", "click Torre1 HarvestExperience");
			TimerHarvest harvest = Find<TimerHarvest> ("Torre1");
			Assert.Equal (4, harvest.estado);
			Assert.Equal ("200", Find<Text> ("CoinsText").text);
			Assert.Equal ("Watch_Tower", SpriteOf ("Torre1/Torre1Image"));

			// Each harvest 12 s apart adds 100 to the same ExpText, giving 100 and then 200.
			Run ("wait 12", "click Torre1 HarvestExperience");
			Assert.Equal ("100", Find<Text> ("ExpText").text);
			Assert.True (Active ("Torre1/Timer"));
			Run ("wait 12", "click Torre1 HarvestExperience");
			Assert.Equal ("200", Find<Text> ("ExpText").text);
		}
	}
}
