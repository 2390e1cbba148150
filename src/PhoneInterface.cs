/*
 * Holds a package id and a GameControl link and declares the platform calls the game makes, such
 * as leaderboards, score submission, feedback, social sharing, ads, saving score and star data,
 * package checks and online config. Every method here has an empty body, so each call returns at
 * once and changes nothing.
 */
using UnityEngine;

public class PhoneInterface : EventDispatcher {

    [HideInInspector]
    public string packId = "com.ZenveRel.JewelsCrush2";

    [HideInInspector]
    public GameControl Control;
    // Use this for initialization
    public void init() {

    }

    public void ShowMoreGame() {

    }

    public void ShowLeaderBoard() {

    }

    public void SubmitScoreAuto() {

    }

    public void SubmitHighScore() {

    }

    public void TostMessage( string msg ) {

    }

    public void ShowFeedBack() {

    }

    public void ShowFaceBook() {

    }

    public void ShowTwitter() {
        
    }

    public void ShowShare() {

    }

    public void ShowInterstitial() {
        

    }

    public void HideAd() {

    }

    public void ShowAd() {
        
    }

    public void RequestGameData() {

    }

    public void SaveScoreData( string data ) {
        
    }

    public void SaveStarData( string data ) {

    }

    public void SaveLeveStarAndScore( int score, string stardata, string scoredata ) {

    }

    public void LeaderBoardScoreCallback( string score ) {

    }

    public void VerifyPackageId() {

    }

    public void UpdateOnlineConfig() {

    }
}
