/*
 * Saves a player's score to the App42 scoreboard service and logs what the service sends back.
 * saveUserScore files the score under the game name in gameName and hands the request to a
 * LeaderBoardCallBack, whose OnSuccess or OnException runs when the service answers. App42API has
 * to be set up by inicializa before a service is built from it. UnityCallBack logs the name and
 * email from a User response.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.game;

public class App42RankingTower {
	
	string gameName ="TowerTroopers";
	string userName= string.Empty;
	
	public double score;
	
	// Use this for initialization
	
	void Start () {
	}
	
	public void inicializa(){
		App42API.Initialize("YOUR_APP42_API_KEY", "YOUR_APP42_SECRET_KEY");	
	}
	 
	public void saveUserScore(int gameScore)
	{
		// Each device reports under its own identifier rather than an account name.
		userName=SystemInfo.deviceUniqueIdentifier;
		ScoreBoardService scoreBoardService = App42API.BuildScoreBoardService();
		scoreBoardService.SaveUserScore(gameName, userName, gameScore, new LeaderBoardCallBack()); 
	}
	
	public class UnityCallBack : App42CallBack 
	{
		public void OnSuccess(object response)
		{
			User user=(User)response;
			Debug.Log("userName is " + user.GetUserName());
			Debug.Log("emailId is " + user.GetEmail());
		}	
		
		public void OnException(System.Exception e)
		{
			Debug.Log("Exception : "+e);   
		}
	}

	public int gameScore;
	
	public class LeaderBoardCallBack : App42CallBack 
	{
		public void OnSuccess(object response)
		{		
			// Logs the game name, then the user name, value and id of each score entry in the
			// response.
			Game game = (Game)response;
			App42Log.Console("gameName is " + game.GetName()); 
						
			for (int i = 0; i < game.GetScoreList().Count;i++)
			{	
				App42Log.Console("userName is : "+game.GetScoreList()[i].GetUserName());
				App42Log.Console("score is : "+ game.GetScoreList()[i].GetValue());
				App42Log.Console("scoreId is : "+ game.GetScoreList()[i].GetScoreId());
			}
		}
		public void OnException(System.Exception e)
		{		
			App42Log.Console("Exception : "+ e);
		}
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
	}
}
