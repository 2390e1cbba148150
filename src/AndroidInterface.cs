/*
 * Forwards game requests to the Android activity and passes strings it gets back into GameData.
 * Each outgoing method builds a two-string array of an event name and a payload, fetches the
 * activity handle if it is still missing, and then invokes the activity's onEvent with that array.
 * While GameData.IsDebug is set, no handle is fetched and nothing is sent, so every request
 * becomes a no-op. The Callback and Load methods each take one string and hand it to GameData, and
 * the object is renamed AndroidManager.
 */
using UnityEngine;

public class AndroidInterface : PhoneInterface
{
	/// <summary>
	/// Stays null while IsDebug is set; every outgoing method checks it and calls init before use.
	/// </summary>
	private AndroidJavaObject activity;
	
	public AndroidInterface(){}
	
	/// <summary>
	/// The name is set regardless of debug mode; outside it, the activity handle is fetched at
	/// start rather than on the first outgoing call.
	/// </summary>
	private void Start () {
		name="AndroidManager";
		if(!GameData.IsDebug)
			init();
	}
	
	/// <summary>
	/// The body runs only while activity is null, so repeated calls do nothing. It fetches
	/// UnityPlayer.currentActivity, the usual way a Unity Android build reaches its host activity.
	/// </summary>
	public void init(){
		if(activity == null){
			packId = "com.ZenveRel.JewelsCrush2";
			name="AndroidManager";
			if(!GameData.IsDebug){
				AndroidJavaClass cls_job = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				activity = cls_job.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}
		
	}
	
	public void ShowMoreGame(){
		string[] tmp_str = new string[2]{"MoreGame",string.Empty} ;
		if(activity == null){
			init();
		}
		// init leaves activity null in debug mode, so this guard is what keeps the call from being
		// made on a null handle.
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
	
	public void ShowLeaderBoard(){
		print("ShowLeaderBoard");
		
		string[] tmp_str = new string[2]{"ShowLeaderBoard",string.Empty} ;
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
			
	/// <summary>
	/// Sends only when a local high score exists and beats the last submitted value, and it records
	/// that value before sending. For example, a high score of 500 with 300 submitted sends "500"
	/// and stores 500, so an immediate second call sends nothing. The record is updated even in
	/// debug mode, where nothing goes out.
	/// </summary>
	public void SubmitScoreAuto(){
		int AppHighScore = GameData.getHighScore();
		if(AppHighScore!=0 &&  AppHighScore > GameData.SubmitHighScore){
			GameData.SubmitHighScore = AppHighScore;
			string[] tmp_str = new string[2]{"SubmitScoreAuto\0",AppHighScore.ToString()};
			if(activity == null){
				init();
			}
			if(!GameData.IsDebug)
				activity.Call("onEvent",tmp_str);
		}
	}
	
	/// <summary>
	/// Same gating and bookkeeping as SubmitScoreAuto; only the event name sent differs.
	/// </summary>
	public void SubmitHighScore(){
		int AppHighScore = GameData.getHighScore();
		if(AppHighScore!=0 &&  AppHighScore > GameData.SubmitHighScore){
			GameData.SubmitHighScore = AppHighScore;
			string[] tmp_str = new string[2]{"SubmitScore",AppHighScore.ToString()};
			if(activity == null){
				init();
			}
			if(!GameData.IsDebug)
				activity.Call("onEvent",tmp_str);
		}
	}
	
	/// <summary>
	/// SaveStarData and SaveScoreData log the given string, then send it unchanged as the payload.
	/// </summary>
	public void SaveStarData(string data){
		print("SaveStarData=="+data);
		string[] tmp_str = new string[2]{"SaveStarString",data} ;
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
	
	public void SaveScoreData(string data){
		print("SaveScoreData=="+data);
		string[] tmp_str = new string[2]{"SaveScoreString",data} ;
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
		
	public void RequestGameData(){
		string[] tmp_str = new string[2]{"RequestGameData",string.Empty};
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
	
	/**
	 * 检查包名是否合法
	 */
	public void VerifyPackageId(){
		string[] tmp_str = new string[2]{"VerifyPackageId",string.Empty}; 
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
	
	/// <summary>
	/// The url travels as the payload, the second array element.
	/// </summary>
	public void OpenGooglePlay(string url){
		string[] tmp_str = new string[2]{"OpenGooglePlay",url} ;
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
		
	public void TostMessage(string msg){
		string[] tmp_str = new string[2]{"TostMessage",msg} ;
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
	
	public void ShowFeedBack(){
		string[] tmp_str = new string[2]{"FeedBack",string.Empty} ;
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
	
	public void ShowFaceBook(){
		string[] tmp_str = new string[2]{"FaceBook",string.Empty} ;
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}

	public void ShowTwitter(){
		string[] tmp_str = new string[2]{"Twitter",string.Empty} ;
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
	
	public void ShowShare(){
		string[] tmp_str = new string[2]{"Share",string.Empty} ;
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
	
	public void ShowInterstitial(){
		string[] tmp_str = new string[2]{"Interstitial",string.Empty} ;
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
	
	public void HideAd(){
		string[] tmp_str = new string[2]{"HideAds",string.Empty} ;
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
	
	public void ShowAd(){
		string[] tmp_str = new string[2]{"ShowAds",string.Empty} ;
		if(activity == null){
			init();
		}
		if(!GameData.IsDebug)
			activity.Call("onEvent",tmp_str);
	}
	
	/// <summary>
	/// Ignores text that is not an integer or is zero or negative. Otherwise it raises the
	/// submitted and the local high score only upward; for example, "1200" against a local 900 sets
	/// both to 1200. It saves whenever the value was positive, even if nothing changed.
	/// </summary>
	public void LeaderBoardScoreCallback(string score){
		int tmpScore = 0;
		bool isInt = int.TryParse(score,out tmpScore);
		if(isInt && tmpScore>0){
			if(tmpScore>GameData.SubmitHighScore)
				GameData.SubmitHighScore = tmpScore;
			
			if(tmpScore>GameData.HIGHSCORE){
				GameData.HIGHSCORE = tmpScore;
			}
			GameData.saveHighSore(false);
		}
	}
	
	/// <summary>
	/// The first argument tells GameData.LoadGameData which kind of data the string holds; the
	/// score variant below passes "score".
	/// </summary>
	public void LoadStarDataCallBack(string StarStr){
		GameData.LoadGameData("star",StarStr);
	}
	
	public void LoadScoreDataCallBack(string ScoreStr){
		GameData.LoadGameData("score",ScoreStr);
	}
	
	public void LoadVerifyInfo(string packinfo){
		GameData.CheckPackageInfo(packinfo);
	}
	
}
