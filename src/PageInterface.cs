/*
 * Base for game pages. It keeps the GameControl passed to OnInit, maps the global music and sound
 * flags onto the mute state of the control's players, and on iPhone builds popups for a rating
 * prompt, a thanks message and an app recommendation. At most one popup exists at a time, because
 * every method that shows one returns early while PopupObj is set. PopUpCloseHandle takes the name
 * of a pressed button, disposes the popup, clears PopupObj and records the choice in GameData and
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class PageInterface :AdapteInterface{

    [HideInInspector]
    public GameControl Control;
    protected bool init = false;
    protected string PageName = "PageInterface";
    public Popup PopUp_link;
    /// <summary>
    /// Non-null while a popup is open; it is cleared only in PopUpCloseHandle.
    /// </summary>
    private Popup PopupObj = null;

    public virtual void OnInit( GameControl game ) {
        Control = game;
    }

    /// <summary>
    /// Unmutes the music when GameData.music is true and mutes it otherwise, so the flag must be
    /// set before this call.
    /// </summary>
    public void MusicSelectHandle(){ 
        if( GameData.music ){
            Control.Music.UnMute();
        }else{
            Control.Music.Mute();
        }
    }

    public void SoundSelectHandle(){
        if( GameData.sound ){
            Control.Sound.UnMute( );
        }
        else{
            Control.Sound.Mute();
        }
    }

    /// <summary>
    /// Show true skips the chance checks. With Show false the prompt needs logTime of at least 2
    /// and a roll from 0 to 9 below tuijian_Rate; for example, a rate of 3 passes only on rolls 0,
    /// 1 and 2, about 3 times in 10.
    /// </summary>
    public void ShowPopUpRate( bool Show ) {
        if( GameData.Platform != GameConfig.IPHONE ){
            return;
        }

        if( PopupObj != null ){
            return;
        }
        if( !Show ){
            if( GameData.logTime < 2 ){
                return;
            }
            int  randomnum = Random.Range( 0, 10 );
            if( randomnum >= GameData.tuijian_Rate  ){
                return;
            }
        }
        // No prompt is built when no rate app id is set or when the user has already answered.
        if( GameData.RateAppId.Equals( string.Empty )  || GameData.Rated == 1  ){
            return;
        }
        PopupObj = (Popup)UnityEngine.Object.Instantiate( PopUp_link );
        PopupObj.transform.parent =  this.transform;
        ArrayList tmpPopInfo = new ArrayList();

        // Each entry is a poppara with a type code and a title_id, and the button entries carry a
        // ButtonName that matches the strings PopUpCloseHandle tests.
        poppara title = new poppara();
        title.type = 0;
        title.title_id = 0;
        tmpPopInfo.Add( title );

        poppara tmp1 = new poppara();
        tmp1.type = 1;
        tmp1.title_id = 0;
        tmpPopInfo.Add( tmp1 );
        //题大

        poppara bt1 = new poppara();
        bt1.type = 2;
        bt1.title_id = 0;
        bt1.ButtonName = "like";
        tmpPopInfo.Add( bt1 );

        poppara bt2 = new poppara();
        bt2.type = 2;
        bt2.title_id = 1;
        bt2.ButtonName = "nolike";
        tmpPopInfo.Add( bt2 );

        poppara bt3 = new poppara();
        bt3.type = 3;
        bt3.title_id = 2;
        bt3.ButtonName = "close";
        tmpPopInfo.Add( bt3 );
        //按钮

        PopupObj.Game = this;
        PopupObj.init( tmpPopInfo  );
    }

    /// <summary>
    /// Same layout as the rating prompt, with text id 1 and only the close entry. It has no
    /// platform or chance check and is reached from the "nolike" answer.
    /// </summary>
    public void ShowThanksPop(  ) {
        if( PopupObj != null ){
            return;
        }
        PopupObj = (Popup)UnityEngine.Object.Instantiate( PopUp_link );
        PopupObj.transform.parent = this.transform;
        ArrayList tmpPopInfo = new ArrayList();

        poppara title = new poppara();
        title.type = 0;
        title.title_id = 0;
        tmpPopInfo.Add( title );

        poppara tmp1 = new poppara();
        tmp1.type = 1;
        tmp1.title_id = 1;
        tmpPopInfo.Add( tmp1 );
        //题大


        poppara bt3 = new poppara();
        bt3.type = 3;
        bt3.title_id = 2;
        bt3.ButtonName = "close";
        tmpPopInfo.Add( bt3 );
        //按钮

        PopupObj.Game = this;
        PopupObj.init( tmpPopInfo  );
    }

    /// <summary>
    /// The popup is disposed and PopupObj cleared first, so the "nolike" branch can open the thanks
    /// popup right away.
    /// </summary>
    public void PopUpCloseHandle( string ButtonName ) {
        PopupObj.Dispose();
        PopupObj = null;
        if( ButtonName.Equals( "like" ) ){
            // Saving Rated as 1 both in memory and in PlayerPrefs stops ShowPopUpRate from
            // prompting again.
            GameData.Rated = 1;
            PlayerPrefs.SetInt( "Rated", 1 );
            ( GameData.GameInterface as IphoneInterface ).OpenRatePage();
        }
        else if( ButtonName.Equals( "nolike" ) ){
            GameData.Rated = 1;
            PlayerPrefs.SetInt( "Rated", 1 );
            ShowThanksPop();
        }else if( ButtonName.Equals( "view" ) ){
            // The viewed key is the recommended app id plus "_tui", the same key showTuijianApp
            // reads.
            string TuijianIdKey = GameData.tujian_appId+"_tui";
            PlayerPrefs.SetInt(  TuijianIdKey , 1 );
            ( GameData.GameInterface as IphoneInterface ).OpenTuijianPage();
        }else if( ButtonName.Equals( "close" ) ){

        }
    }

    /// <summary>
    /// Gated like ShowPopUpRate, but it needs logTime of at least 5, a configured icon and app id,
    /// and the app not yet marked as viewed.
    /// </summary>
    public void showTuijianApp( bool Show ) {
        if( GameData.Platform != GameConfig.IPHONE ){
            return;
        }

        if( PopupObj != null ){
            return;
        }
        if( !Show ){
            if( GameData.logTime < 5 ){
                return;
            }
            int  randomnum = Random.Range( 0, 10 );
            if( randomnum >= GameData.tuijian_Rate  ){
                return;
            }
        }

        if( GameData.tujian_icon.Equals( string.Empty ) ||  GameData.tujian_appId.Equals( string.Empty ) ){
            return;
        }
        string TuijianIdKey = GameData.tujian_appId+"_tui";
        // PlayerPrefs.GetInt returns 0 for a missing key, so an app never viewed passes this
        // check.
        int viewed = PlayerPrefs.GetInt( TuijianIdKey );
        if( viewed == 1 ){
            return;
        }
        PopupObj = (Popup)UnityEngine.Object.Instantiate( PopUp_link );
        PopupObj.transform.parent =  this.transform;
        ArrayList tmpPopInfo = new ArrayList();

        poppara title = new poppara();
        title.type = 0;
        title.title_id = 2;
        tmpPopInfo.Add( title );

        poppara icon = new poppara();
        icon.type = 4;
        tmpPopInfo.Add( icon );

        poppara bt1 = new poppara();
        bt1.type = 2;
        bt1.title_id = 3;
        bt1.ButtonName = "view";
        tmpPopInfo.Add( bt1 );

       
        poppara bt3 = new poppara();
        bt3.type = 3;
        bt3.title_id = 2;
        bt3.ButtonName = "close";
        tmpPopInfo.Add( bt3 );

        PopupObj.Game = this;
        PopupObj.init( tmpPopInfo  );
    }

    /// <summary>
    /// Clears the control link before the page's GameObject is destroyed.
    /// </summary>
    public void Dispose() {
        Control = null;
        Destroy( this.gameObject );
    }
}
