using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	/// <summary>
	/// The map's requirements window, troop bars, purchases, store, panels, video reward and
	/// version record, on the seed data of src/Database.sql: soldier 5 of 10, archer 3,
	/// fauno 1, goblin 4 of 4 (full), spider 0 (locked, cost 50), knight 0.
	/// </summary>
	public class ShopTests : HostTest {

		// Opens Torre1's requirements window for a level, as a tap on an open tile does.
		void OpenWindow (int level) {
			Run ("load Map", "set Torre1 TimerHarvest.estado 6", "set Torre1 TimerHarvest.level " + level,
				"click Torre1 HarvestExperience");
		}

		static bool Active (string name) {
			return Engine.Find (name).activeSelf;
		}

		static RunLevel play { get { return Find<RunLevel> ("Torre1ReqsPlay"); } }

		[Fact]
		public void RequirementsWindowOfOwnedTroopsPlaysTheLevelTakingThem () {
			OpenWindow (4);
			Assert.True (Active ("Torre1Reqs"));
			Assert.True (play.runGame);
			Run ("click Torre1ReqsPlay playLevel", "wait 0.1");
			Assert.Equal ("LoadingGame", Engine.ActiveSceneName);
			Assert.Equal (4, GameControll.instance.level);
			Assert.Equal (2, SQLiteQueriesClass.getCantChars ("soldier"));
			Assert.Equal (1, SQLiteQueriesClass.getCantChars ("archer"));
			Assert.Equal (0, SQLiteQueriesClass.getCantChars ("fauno"));
		}

		// Levels 2 to 7 need one to six troops: each count has its own rows and panel height; a
		// slot offers buy where fewer are owned than needed, and then play stays locked.
		[Theory]
		[InlineData (2, "11", "", 750)]
		[InlineData (3, "11 12", "", 850)]
		[InlineData (4, "11 12 13", "", 1000)]
		[InlineData (5, "21 22", "", 850)]
		[InlineData (6, "21 22 13", "13Slot1", 1000)]
		[InlineData (7, "21 22 23", "22Slot1 23Slot1 23Slot2", 1000)]
		public void WindowLaysOutEachTroopCountAndOffersBuyWhereOneIsShort (int level, string rows, string buys, float height) {
			OpenWindow (level);
			RequerimentsScript reqs = Find<RequerimentsScript> ("Torre1ReqsPanel");
			int slots = 0;
			foreach (string row in new string[]{"11", "12", "13", "21", "22", "23"}) {
				string name = "Torre1Renglon" + row;
				Assert.Equal (rows.Contains (row), Active (name));
				if (!Active (name))
					continue;
				for (int s = 1; s < Engine.Find (name).transform.childCount; s++, slots++) {
					string slot = name + "Slot" + s;
					bool buy = buys.Contains (row + "Slot" + s);
					Assert.Equal (buy, Active (slot + "Buy"));
					Assert.Equal (!buy, Active (slot + "Play"));
					string troop = Find<Image> (slot + "Icon").sprite.name;
					Assert.Equal ("" + reqs.dicChars [troop], Find<Text> (slot + "Count").text);
					if (buy)
						Assert.Equal (troop, Find<BuyCharMiniStore> (slot + "Buy").charName);
				}
			}
			Assert.Equal (level - 1, slots);
			Assert.Equal (height, ((RectTransform)reqs.transform).sizeDelta.y);
			Assert.Equal (buys == "", play.runGame);
		}

		[Fact]
		public void CloseHidesTheWindowAndTheNextDrawShrinksFromTheBuiltHeight () {
			OpenWindow (2);
			Run ("click Torre1 HarvestExperience");
			Assert.Equal (750, ((RectTransform)Engine.Find ("Torre1ReqsPanel").transform).sizeDelta.y);
			Run ("click Torre1ReqsClose cerrar");
			Assert.False (Active ("Torre1Reqs"));
			Assert.Equal (1000, ((RectTransform)Engine.Find ("Torre1ReqsPanel").transform).sizeDelta.y);
			Run ("click Torre1 HarvestExperience");
			Assert.True (Active ("Torre1Reqs"));
			Assert.Equal (750, ((RectTransform)Engine.Find ("Torre1ReqsPanel").transform).sizeDelta.y);
		}

		// Play stays locked while spider is missing, also after a bar adds a soldier and redraws the
		// window; nothing is taken and no level loads.
		[Fact]
		public void PlayIsRefusedWhileATroopIsMissing () {
			OpenWindow (6);
			Run ("click Torre1ReqsPlay playLevel", "wait 0.1");
			Assert.Equal ("Map", Engine.ActiveSceneName);
			Run ("wait 11");
			Assert.Equal (6, SQLiteQueriesClass.getCantChars ("soldier"));
			Assert.True (Active ("Torre1Renglon13Slot1Buy"));
			Assert.False (play.runGame);
			Run ("click Torre1ReqsPlay playLevel", "wait 0.1");
			Assert.Equal ("Map", Engine.ActiveSceneName);
			Assert.Equal (6, SQLiteQueriesClass.getCantChars ("soldier"));
			Assert.Equal (0, SQLiteQueriesClass.getCantChars ("spider"));
		}

		[Fact]
		public void BarsAddTroopsCreditTimeAwayAndShadowTheLockedOne () {
			Run ("load Map", "wait 11");
			Assert.Equal ("6/10", Find<Text> ("soldierCount").text);
			Assert.Equal (6, SQLiteQueriesClass.getCantChars ("soldier"));
			Assert.Equal ("spiderShadow", Find<Image> ("spiderBar").sprite.name);
			Assert.Equal ("0", Find<Text> ("spiderCount").text);

			// 35 s away: three soldier periods of 10 s, two archer periods of 15 s.
			Run ("focus false", "wait 35", "focus true");
			Assert.Equal ("9/10", Find<Text> ("soldierCount").text);
			Assert.Equal (9, SQLiteQueriesClass.getCantChars ("soldier"));
			Assert.Equal ("5/10", Find<Text> ("archerCount").text);
			Assert.Equal (0, SQLiteQueriesClass.getCantChars ("spider"));
			// The archer's cycle under way has 10 of its 15 s left, and its bar fills in step.
			Run ("wait 5");
			Assert.Equal (11f / 16, Find<Image> ("archerBar").fillAmount, 2);
			Run ("wait 4");
			Assert.Equal ("5/10", Find<Text> ("archerCount").text);
			Run ("wait 1.1");
			Assert.Equal ("6/10", Find<Text> ("archerCount").text);
		}

		[Fact]
		public void FullStorageStopsProduction () {
			Run ("load Map", "wait 60");
			Assert.Equal (10, SQLiteQueriesClass.getCantChars ("soldier"));
			Assert.Equal (4, SQLiteQueriesClass.getCantChars ("goblin"));
			Assert.Equal ("4", Find<Text> ("goblinCount").text);
			Run ("wait 30", "focus false", "wait 60", "focus true");
			Assert.Equal (10, SQLiteQueriesClass.getCantChars ("soldier"));
			Assert.Equal ("10/10", Find<Text> ("soldierCount").text);
			Assert.Equal (4, SQLiteQueriesClass.getCantChars ("goblin"));
			// Archers, 8 when the focus went, would pass the cap: storage is filled.
			Assert.Equal (10, SQLiteQueriesClass.getCantChars ("archer"));
			Assert.Equal ("10/10", Find<Text> ("archerCount").text);
		}

		[Fact]
		public void BuyingSpendsTheCostOnlyWhenTheCoinsCoverIt () {
			OpenWindow (6);
			Run ("click Torre1Renglon13Slot1Buy compra");
			Assert.True (Active ("Torre1Renglon13Slot1Buy"));
			Assert.Equal (0, SQLiteQueriesClass.getCantChars ("spider"));
			Assert.Equal (0, PlayerPrefs.GetInt ("totalcoins"));
			Assert.False (play.runGame);

			Run ("click VideoAd ShowAd", "click Torre1Renglon13Slot1Buy compra");
			Assert.Equal (200, PlayerPrefs.GetInt ("totalcoins"));
			Assert.Equal (1, SQLiteQueriesClass.getCantChars ("spider"));
			Assert.Equal ("1", Find<Text> ("spiderCount").text);
			Assert.False (Active ("Torre1Renglon13Slot1Buy"));
			Assert.True (Active ("Torre1Renglon13Slot1Play"));
			Run ("click Torre1ReqsPlay playLevel", "wait 0.1");
			Assert.Equal ("LoadingGame", Engine.ActiveSceneName);
			Assert.Equal (0, SQLiteQueriesClass.getCantChars ("spider"));
		}

		// Level 7 lacks fauno, spider and knight: buying one of them does not open play.
		[Fact]
		public void BuyingOneOfSeveralMissingTroopsKeepsPlayLocked () {
			OpenWindow (7);
			Run ("click VideoAd ShowAd", "click Torre1Renglon22Slot1Buy compra");
			Assert.Equal (2, SQLiteQueriesClass.getCantChars ("fauno"));
			Assert.False (play.runGame);
			Run ("click Torre1ReqsPlay playLevel", "wait 0.1");
			Assert.Equal ("Map", Engine.ActiveSceneName);
			Assert.Equal (0, SQLiteQueriesClass.getCantChars ("knight"));
		}

		[Fact]
		public void StoreShowsEachPowerUpCountOnceHoweverOftenItRefreshes () {
			Run ("load Map", "click StorePanel restartCounters", "click StorePanel restartCounters");
			Assert.Equal ("Freeze 3", Find<Text> ("FreezeText").text);
			Assert.Equal ("Destroy 3", Find<Text> ("DestroyText").text);
			Assert.Equal ("Swap 2", Find<Text> ("SwapText").text);
			Assert.Equal ("Reverse 2", Find<Text> ("ReverseText").text);
			Assert.Equal ("Slow 1", Find<Text> ("SlowText").text);
			Assert.Equal ("Comodin 1", Find<Text> ("ComodinText").text);
		}

		[Fact]
		public void StoreAndLeaderBoardSlideAndStopAtTheirTargets () {
			Run ("load Map", "click StoreButton storeMove", "click LeaderBoardButton move", "wait 0.5");
			// 2000 units a second: about half way.
			Assert.InRange (Engine.Find ("StorePanel").transform.localPosition.x, 800, 1000);
			Run ("wait 0.6");
			Assert.Equal (Vector3.zero, Engine.Find ("StorePanel").transform.localPosition);
			Assert.Equal (Vector3.zero, Engine.Find ("LeaderBoardPanel").transform.localPosition);
			Assert.False (Find<ShowStore> ("StoreButton").moveFlag);

			Run ("click LeaderBoardClose move", "wait 1.1");
			Assert.Equal (new Vector3 (2000, 0, 0), Engine.Find ("LeaderBoardPanel").transform.localPosition);
			// The opening slide has stopped, so the panel stays hidden.
			Run ("wait 1");
			Assert.Equal (new Vector3 (2000, 0, 0), Engine.Find ("LeaderBoardPanel").transform.localPosition);
		}

		[Fact]
		public void EachWatchedVideoAdds250CoinsToTheSavedTotalAndLabel () {
			Run ("load Map", "click VideoAd ShowAd", "click VideoAd ShowAd");
			Assert.Equal (500, PlayerPrefs.GetInt ("totalcoins"));
			Assert.Equal ("500", Find<Text> ("CoinsText").text);
		}

		[Fact]
		public void MapRecordsTheVersionInTheSaveDatabase () {
			Run ("load Map", "wait 0.1");
			using (SqliteConnection db = new SqliteConnection ("Data Source=" + Path.Combine (dataPath, "game.db"))) {
				db.Open ();
				SqliteCommand query = db.CreateCommand ();
				query.CommandText = "SELECT version FROM Versiones";
				Assert.Equal ("1.0", query.ExecuteScalar ());
			}
		}
	}
}
