using UnityEngine;

public class SoundManage : SoundBase {
    public AudioClip HighScoreClip ;
    public AudioClip BubbleClip ;
    public AudioClip AddScoreClip ;
    public AudioClip CrushClip ;
    public AudioClip BombClip ;
    public AudioClip rowBombClip ;
    public AudioClip BounsClip ;
    public AudioClip AddRowClip ;
    public AudioClip ErrorClip ;
    public AudioClip GameOverClip ;

    /*
     * 声音ID    1:HighScoreClip, 2:BubbleClip,3:AddScoreClip,4:CrushClip,5:BombClip,6:rowBombClip,
     *  7:BounsClip,8:AddRowClip,9:ErrorClip,10:GameOverClip
     * */
    public void PlaySound( int SoundId, float v, float wait ) {
        switch ( SoundId ) {
        case( 1):
            Play( HighScoreClip, v, wait, SoundId );
            break;
        case (2):
            Play( BubbleClip, v, wait, SoundId );
            break;
		case(3):
            Play( AddScoreClip , v, wait, SoundId);	
            break;
		case(4):
            Play( CrushClip , v, wait, SoundId);	
            break;	
		case(5):
            Play( BombClip , v, wait, SoundId);	
            break;
		case(6):
            Play( rowBombClip , v, wait, SoundId);	
            break;
		case(7):
            Play( BounsClip, v, wait, SoundId);	
            break;	
		case(8):
            Play( AddRowClip , v, wait, SoundId);	
            break;	
        case (9):
            Play( ErrorClip, v, wait, SoundId );
            break;
        case( 10 ):
            Play( GameOverClip , v, wait, SoundId);	
            break;	
        }
    }

    /// <summary>
    /// For example, PlaySound(4, 1, 0.1) plays CrushClip and registers id 4, and a second call
    /// within 0.1 seconds finds 4 waiting and is skipped. A wait of 0 or less skips the check
    /// entirely.
    /// </summary>
    void Play( AudioClip SoundClip, float v, float wait, int SoundId ) {

        if( wait > 0 ){
            if( CheckSoundById( SoundId, wait ) ){
                audio.PlayOneShot( SoundClip, v );
            }else{
            }
        }else{
            audio.PlayOneShot( SoundClip, v );
        }
    }

}
