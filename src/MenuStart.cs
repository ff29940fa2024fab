/*
 * Runs the level-select menu and holds saved settings as statics that other scenes read, such as
 * plane_lv for the HP bar, and pass_lv and game_score, which are updated on victory. Start loads
 * each value from PlayerPrefs, starts music if enabled and lays out the buttons. OnGUI cycles the
 * chosen level with wrap-around arrows and starts loading an unlocked level through the StartGame
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

// we save game in MenuStart
public class MenuStart : MonoBehaviour {
    public const int MODE_SETTINGS = 0;
    public const int MODE_UPGRADE = 1;
    /// <summary>
    /// Highest selectable level; game_lv wraps within 1..maxlevel and pass_lv is capped at it.
    /// </summary>
    public static int maxlevel=18;
    public static int game_lv = 1; //easy to heigh, which level user want to select
    public static int pass_lv = 1; //passed level mylevel
    public static int plane_lv = 1; //plane level for upgrade

    public static int base_lv = 1;  //support base upgrade
    public GameObject xwingdemo;
    public Texture2D lockicon;
    public static int ismusic=1;
    public GUISkin skin;

    public AudioClip sound_btn;
    public AudioClip sound_bg;

    public static int isXReverse =1;
    public static int isYReverse = 1;
    public static int laser_lv  = 1;
    public static int light_lv = 1;
    public static int isctype1 = 1;
    public static int control_sen = 3;
    public GameObject GoldenText;
	// Use this for initialization

    private float iconW, iconH, iconX1, iconY1;
    private float iconLX, iconRX, iconLW;
    public static int game_score = 0;
    private Text instruction;


    public GameObject UpgradS;
    public GameObject SettingS;

    public static int setting_mode;

    /// <summary>
    /// Set once loading starts, so OnGUI returns early and the attack button cannot be pressed
    /// again.
    /// </summary>
    private bool game_loading;
	void Start () {
        game_loading = false;

        

        // The second argument is used when the key has never been saved.
        game_lv = PlayerPrefs.GetInt("game_lv", 1);
        pass_lv = PlayerPrefs.GetInt("pass_lv", 1);
        game_score = PlayerPrefs.GetInt("game_score", 0);

        plane_lv = PlayerPrefs.GetInt("plane_lv", 1);
        base_lv = PlayerPrefs.GetInt("base_lv", 1);

        ismusic = PlayerPrefs.GetInt("ismusic", 1);
        isXReverse = PlayerPrefs.GetInt("isXReverse", 0);
        isYReverse = PlayerPrefs.GetInt("isYReverse", 1);
        laser_lv = PlayerPrefs.GetInt("laser_lv", 1);
        light_lv = PlayerPrefs.GetInt("light_lv", 1);
        isctype1 = PlayerPrefs.GetInt("isctype1", 1);
        control_sen = PlayerPrefs.GetInt("control_sen", 5);
        // Music plays only when a clip is assigned and the music setting is 1.
        if (sound_bg&&ismusic==1){
			GetComponent<AudioSource>().clip=sound_bg;
			GetComponent<AudioSource>().Play();
			GetComponent<AudioSource>().volume=0.8f;
		}
        // Caps pass_lv at maxlevel in case a higher value was saved.
        if(pass_lv> maxlevel)
        {
            pass_lv = maxlevel;
        }
        // Arrows take 15% of the width at each edge and the attack button 30% in the centre; all
        // are one fifth of the screen height tall and sit 5% above the bottom.
        iconLX = 0;
        iconLW = Screen.width*0.15f;
        iconRX = Screen.width-iconLW;
        iconW = Screen.width*0.3f;
        iconH = Screen.height * 0.2f;
        iconX1 = Screen.width / 2 - iconW / 2;
        iconY1 = Screen.height-(iconH+Screen.height*0.05f);


        instruction = GoldenText.GetComponent<Text>();
        instruction.text = "" + game_score;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}
	}
	
	void OnGUI(){
	    if(game_loading)
	    {
	            return;
	    }
        GUI.skin = skin;
        GUI.skin.button.alignment = TextAnchor.MiddleCenter;
        GUI.skin.button.fontSize = (int)(iconH*0.6f);


        if (GUI.Button(new Rect(iconLX, iconY1, iconLW, iconH), "<"))
        {
            GetComponent<AudioSource>().PlayOneShot(sound_btn);

            // Wraps around: left from level 1 goes to maxlevel, and right from maxlevel goes to 1.
            MenuStart.game_lv--;
            if (MenuStart.game_lv < 1)
            {
                MenuStart.game_lv = MenuStart.maxlevel;
            }
        }

        if (GUI.Button(new Rect(iconRX, iconY1, iconLW, iconH), ">"))
        {
            GetComponent<AudioSource>().PlayOneShot(sound_btn);

            MenuStart.game_lv++;
            if (MenuStart.game_lv > MenuStart.maxlevel)
            {
                MenuStart.game_lv = 1;
            }
        }

        GUI.skin.button.fontSize = (int)(iconH * 0.25f);

        // A level is playable when it is at most pass_lv; e.g. pass_lv 3 allows levels 1 to 3. A
        // locked level still shows the button and plays the click sound, but it is covered by the
        // lock icon and starts nothing.
        if(MenuStart.pass_lv>= MenuStart.game_lv)
        {
            if (GUI.Button(new Rect(iconX1, iconY1, iconW, iconH), "Attack " + MenuStart.game_lv + "-"+MenuStart.maxlevel))
            {
                GetComponent<AudioSource>().PlayOneShot(sound_btn);

                if (xwingdemo)
                {
                    Destroy(xwingdemo);
                }
                // Saves the chosen level, hides the upgrade and settings panels and hands loading
                // to StartGame.
                PlayerPrefs.SetInt("game_lv", game_lv);

                StartGame sg = (StartGame)GetComponent("StartGame");
                sg.Test("Loading game");
                UpgradS.SetActive(false);
                SettingS.SetActive(false);

                game_loading = true;
            }
            
        }
        else
        {
            if (GUI.Button(new Rect(iconX1, iconY1, iconW, iconH), "Attack " + MenuStart.game_lv + "-" + MenuStart.maxlevel))
            {
                GetComponent<AudioSource>().PlayOneShot(sound_btn);
            }
            GUI.DrawTexture(new Rect(iconX1, iconY1, iconW, iconH), lockicon);
        }
      



    }
}
