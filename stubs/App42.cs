// Stand-in for the App42 cloud SDK (leaderboard): App42API, ScoreBoardService, App42CallBack,
// App42Log, User and Game with its scores, as App42RankingTower uses them. Scores are kept in memory
// for the run; SaveUserScore answers at once through the callback's OnSuccess with a Game whose
// score list holds the saved score.
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp.game;

namespace com.shephertz.app42.paas.sdk.csharp {

	public interface App42CallBack {
		void OnSuccess (object response);
		void OnException (System.Exception e);
	}

	public static class App42API {
		public static void Initialize (string apiKey, string secretKey) {
			UnityEngine.Debug.Log ("App42: initialized");
		}

		public static ScoreBoardService BuildScoreBoardService () {
			return new ScoreBoardService ();
		}
	}

	public static class App42Log {
		public static void Console (string msg) {
			UnityEngine.Debug.Log ("App42: " + msg);
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.user {

	public class User {
		public string userName;
		public string email;

		public string GetUserName () {
			return userName;
		}

		public string GetEmail () {
			return email;
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.game {

	public class Game {
		public string name;
		public List<Score> scoreList = new List<Score> ();

		public string GetName () {
			return name;
		}

		public IList<Score> GetScoreList () {
			return scoreList;
		}

		public class Score {
			public string userName;
			public double value;
			public string scoreId;

			public string GetUserName () {
				return userName;
			}

			public double GetValue () {
				return value;
			}

			public string GetScoreId () {
				return scoreId;
			}
		}
	}

	public class ScoreBoardService {

		// Every saved score by game name, in the order saved.
		public static readonly Dictionary<string, List<Game.Score>> SavedScores = new Dictionary<string, List<Game.Score>> ();
		static int lastScoreId;

		public void SaveUserScore (string gameName, string userName, double gameScore, App42CallBack callBack) {
			Game.Score score = new Game.Score ();
			score.userName = userName;
			score.value = gameScore;
			lastScoreId++;
			score.scoreId = "score" + lastScoreId;
			if (!SavedScores.ContainsKey (gameName)) {
				SavedScores[gameName] = new List<Game.Score> ();
			}
			SavedScores[gameName].Add (score);
			Game game = new Game ();
			game.name = gameName;
			game.scoreList.Add (score);
			callBack.OnSuccess (game);
		}
	}
}
