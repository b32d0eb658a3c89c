/*
 * Connects the game to Google Play Games. Awake activates the platform, and Start waits two
 * seconds, then signs in only when the device reports some network reachability. The public
 * handlers show the leaderboard, post a score, sign out, or load scenes by build index.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LeaderBoardScript : MonoBehaviour {

	public string leaderboard;
	/// <summary>
	/// Start runs after Awake as a coroutine, so the platform is already active when LogIn is
	/// reached.
	/// </summary>
	IEnumerator Start () { 
		yield return new WaitForSeconds(2);
		if(Application.internetReachability != NetworkReachability.NotReachable){
			LogIn ();
		}
		
	}
	
	void Awake(){
		//Initialisation of Google play service
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate ();
	}
	
	//Login
	public void LogIn(){
		Social.localUser.Authenticate ((bool success) => {
			
			//what to do if login is sucessful or not
			if(success){
				Debug.Log ("Login Sucess");
			}else{
				Debug.Log ("Login failed");	
			}
		});
	}
	
	//highScores
	public void OnShowLeaderBoard(){
		if(Application.internetReachability != NetworkReachability.NotReachable){
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (leaderboard);
		}
		
	}
		
	public void OnAddScoreToLeaderBorad(){
		if(Application.internetReachability != NetworkReachability.NotReachable && Social.localUser.authenticated == true){
			// Posts only when the user is online and signed in, and the score sent is always the
			// fixed value 100.
			Social.ReportScore (100, leaderboard, (bool success) => {
			
				if(success){
					Debug.Log ("Update Score Success");
				}else{
					Debug.Log("Update Score Fail");
				}
			});	
		}
		
	}
	
	public void OnLogOut(){
		//signs out of leaderboard
		((PlayGamesPlatform)Social.Active).SignOut ();
	}
	
	public void OnNextScene(){
		Application.LoadLevel (1);
	}
			
	public void OnNotificationScene(){
		Application.LoadLevel (3);	
	}
}
