/*
 * Fits the camera to the screen around a 480 by 800 design size. It picks the widest allowed
 * aspect for the platform and sets the main-menu ad and layout flags from the screen ratio. On
 * screens relatively wider than 480:800, it shrinks the visible height, shifts this object up by
 * half the removed height, and lowers two GameConfig offsets. These changes go to static and
 * global values, and the offset subtraction adds up again on each call.
 */
using UnityEngine;

public class ScreenAdaptation : AdapteInterface {
    public static float width = 480;
    public static float height = 800;
    public static float maxRatio = 0.69f;

    public Camera[] cameras;
    public static float clip_height;
    public static float main_off_y;

    public static float MainAdShowRatio = 0.668f;
    public static float AdaptionMainRatio = 0.72f;

    public void Adaptation() {
        if( GameData.Platform == GameConfig.IPHONE ){          
            maxRatio = 0.641f;
        }else if( GameData.Platform == GameConfig.ANDROID ){
            maxRatio = 0.605f;
        }
        Camera _camera = gameObject.camera;



        float screen_width = width;
        float screen_height = height;


        // For example, a 640 by 960 screen gives 0.667, which is not above 0.668, so on iPhone the
        // main ad stays and maxRatio is 0.641.
        float screenratio = (float)Screen.width / (float)Screen.height;
        if( screenratio > MainAdShowRatio   && GameData.Platform == GameConfig.IPHONE ){ 
            	
           	GameData.ShowMainAd = false;//不显示主菜单底部广告。
        }else if( GameData.Platform == GameConfig.IPHONE && screenratio <=  MainAdShowRatio ){
            maxRatio = 0.641f;
            
        }
        if( screenratio >  AdaptionMainRatio || GameData.Platform == GameConfig.ANDROID ){
            
            GameData.AdaptionMain = true;//主菜单有一定上移
        }
            
        
        // The design ratio is 480/800 = 0.6; wider screens take this branch, and narrower ones
        // only get the camera aspect set.
        if(screen_width / screen_height < screenratio) {
            // 以宽度为基准 高度调节
            if( screenratio >  maxRatio ){
                // For example, with maxRatio 0.641 the height becomes 480/0.641, about 748.8,
                // instead of following the screen.
                screen_height = width / maxRatio;//保存原始宽度缩放比例是maxRatio，高度多出的部分上下平均下移
            }else{
                screen_height = Screen.height * width / Screen.width;//缩放比例以屏幕比例缩放
            }

            // One unit covers 100 design pixels, and orthographicSize is half the visible height
            // in units.
            _camera.orthographicSize = (screen_height / 100f) / 2f;
            _camera.aspect = screen_width / screen_height;


            // For example, a height of 748.8 gives (800 - 748.8)/2/100 = 0.256 units.
            clip_height = (height - screen_height) / 2f / 100f;
            CoordinateSystem.Reinit( width, screen_height );
            transform.position = new Vector3( transform.position.x ,  transform.position.y + clip_height , transform.position.z );
            // 0.256 gives 0.256*3/2.3, about 0.334, so 33 is subtracted from each GameConfig
            // offset.
            main_off_y = (clip_height)*3/2.3f;
            GameConfig.BHOLD_OFF_Y -= Mathf.FloorToInt( main_off_y*100 );
            GameConfig.NBHOLD_OFF_Y -= Mathf.FloorToInt( main_off_y*100 );

 
        } else {
            // 以高度为基准 宽度调节
            _camera.aspect = screen_width/ screen_height; //保持屏幕宽高比恒定,这样就会缩放了
        }
    }

    public void init() {
        Adaptation();
    }
}
