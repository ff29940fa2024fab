/*
 * Draws the in-game HUD and the pause, game-over and victory dialogs with immediate-mode GUI,
 * switching on Mode. Start caches scene objects, sizes every rectangle from the screen and the
 * plane level, loads an ad and scales the joystick. In mode 0, each OnGUI frame checks whether
 * GameManager's remaining target count has reached zero. When it has, it saves progress to
 * PlayerPrefs and switches to the victory dialog after a short delay. ShowHP, called from enemy
 * death handling, shows a healing amount for two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour {
    public GUISkin skin;
	/// <summary>
	/// 0 draws the play HUD, 1 the game-over dialog and 2 the pause or victory dialog; 3 has no
	/// case, so nothing is drawn while DelayWin waits to switch to 2.
	/// </summary>
	public int Mode=0;
	/// <summary>
	/// Copy of Mode refreshed at the start of every OnGUI, readable without an instance.
	/// </summary>
	public static int modestatic=0;
    public Texture2D gui_hpgood;
    public Texture2D gui_hplow;
    public Texture2D gui_hpbot;

    public GameObject S_Cam_But;
    public GameObject S_Wep_But;
    public GameObject SpeedUp_But;
    public GameObject SpeedDn_But;
    public GameObject Fire_But;

	private GameManager game;
	private PlayerController play;
	private WeaponController weapon;
	private FlightSystem flight;
	
	/// <summary>
	/// HP bar frame rectangle, computed once in Start.
	/// </summary>
	private float lifepx,lifepy,lifeph,lifepw;
    /// <summary>
    /// Inner fill is 80% of the frame height and 90% of its width, centred inside the frame.
    /// </summary>
    private float lifepy2, lifeph2;
    private float lifepx2, lifepw2;
    /// <summary>
    /// Where the "HP+" popup text appears.
    /// </summary>
    private float hp_x,hp_y,hp_w,hp_h;
	/// <summary>
	/// Bottom-right area for the ammo count or reload text.
	/// </summary>
	private float reloadx,reloady,reloadw,reloadh;
    /// <summary>
    /// Square top-left target icon with the remaining target count drawn over it.
    /// </summary>
    private float kill_w, kill_h, kill_x,kill_y;
    /// <summary>
    /// rectDialogb covers the whole screen as a backdrop; rectDialogf is the centred dialog panel.
    /// </summary>
    private Rect rectDialogf, rectDialogb;
	/// <summary>
	/// Dialog buttons share x, width and height and use two rows, dialogy1 and dialogy2.
	/// </summary>
	private float dialogx, dialogy1, dialogy2, dialogw, dialogh;

    public Texture2D gui_dialogb;


    public Texture2D enemyi, enemym,enemyc,enemyd;


    private bool show_target;
    /// <summary>
    /// Set once the target count reaches zero, so the victory block runs only once; Start resets
    /// it.
    /// </summary>
    public static bool victory;
    /// <summary>
    /// Set by ShowHP and cleared by HideHP; HP_Add holds the amount shown while it is set.
    /// </summary>
    private bool hp_add_flg;
    private int HP_Add;
    /// <summary>
    /// Java class handle for static ad calls: LoadAd in Start and displayInterstitial when leaving
    /// through dialog buttons.
    /// </summary>
    private AndroidJavaClass cls_TheActivity;
    EasyJoystick mjoystick;

    void Awake()
    {
        Mode = 0;
    }

    // Use this for initialization
    void Start () {
        victory = false;
        show_target = true;
        hp_add_flg=false;
        game = (GameManager)FindObjectOfType(typeof(GameManager));
        play = (PlayerController)FindObjectOfType(typeof(PlayerController));
        flight = (FlightSystem)FindObjectOfType(typeof(FlightSystem));
        weapon = play.GetComponent<WeaponController>();
        mjoystick = (EasyJoystick)FindObjectOfType(typeof(EasyJoystick));

		//CUSTOM GUI consturct
		lifepw=Screen.width*0.3f;

        // Bar width grows with plane level: 0.3 of screen width at level 1, plus 0.05 per level up
        // to 0.7 at level 9, then 0.75 for levels 10 to 20. Any other value keeps the 0.3 default
        // set above. E.g. plane level 4 on an 800 px wide screen gives 360 px.
        switch(MenuStart.plane_lv)
        {
            case 1:
                lifepw = Screen.width * 0.3f;
                break;
            case 2:
                lifepw = Screen.width * 0.35f;
                break;
            case 3:
                lifepw = Screen.width * 0.4f;
                break;
            case 4:
                lifepw = Screen.width * 0.45f;
                break;
            case 5:
                lifepw = Screen.width * 0.5f;
                break;
            case 6:
                lifepw = Screen.width * 0.55f;
                break;
            case 7:
                lifepw = Screen.width * 0.6f;
                break;
            case 8:
                lifepw = Screen.width * 0.65f;
                break;
            case 9:
                lifepw = Screen.width * 0.7f;
                break;
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
                lifepw = Screen.width * 0.75f;
                break;

        }

        
        // Centres the bar horizontally, 10 px from the top, one twelfth of the screen height tall.
        lifepx=Screen.width/2f-lifepw/2f;
		lifepy=10f;
		lifeph=Screen.height/12f;

        lifeph2 = lifeph*0.8f;
        lifepw2 = lifepw*0.9f;
        // Insets the fill so it is centred in the frame; e.g. lifeph 60 gives lifeph2 48 and
        // lifepy2 10 + 30 - 24 = 16, a 6 px top inset.
        lifepy2 = lifepy + lifeph / 2f - lifeph2/2;
        lifepx2 = lifepx + lifepw / 2f-lifepw2/2;

        kill_h = Screen.height * 0.15f;
        kill_w = kill_h;
        kill_x=0;
        kill_y=0;


        // Uses integer division, so hp_y is a quarter of the screen height rounded down.
        hp_x = Screen.width / 2;
        hp_y = Screen.height / 2 / 2;
        hp_w = Screen.width * 0.2f;
        hp_h = Screen.height * 0.08f;

		reloadw=Screen.width*0.3f;
        reloadh = lifeph;
		// Anchors the ammo text to the bottom-right corner, with the same height as the HP bar.
		reloadx=Screen.width-reloadw;
		reloady=Screen.height-reloadh;

        rectDialogb = new Rect(0, 0, Screen.width, Screen.height);
        // Panel starts a quarter in from the top-left, half the screen wide and 0.6 of its height
        // tall.
        rectDialogf=new Rect(Screen.width/4,Screen.height/4,Screen.width/2,Screen.height*0.6f);


        // Buttons are 30% of screen width, centred, and each one sixth of screen height tall, with
        // the second row directly under the first. E.g. height 720 gives dialogh 120, dialogy1 180
        // + 120 = 300 and dialogy2 420.
        dialogw = Screen.width / 2*0.6f;
        dialogx = Screen.width / 2 - dialogw/2;
        dialogh = Screen.height / 2 / 3;
        dialogy1 = Screen.height / 4+dialogh;
        dialogy2 = dialogy1 + dialogh;


        //Hide target
        Invoke("HideTarget",3);

        // Loads an ad through a static call on the Android Java class; dialog buttons later call
        // displayInterstitial on the same handle.
        cls_TheActivity = new AndroidJavaClass("com.leo.mygame.spaceship.AdsStart");
        cls_TheActivity.CallStatic("LoadAd");

        {
            // Joystick sizes scale with screen height: radius 17%, touch size a quarter of that
            // and dead zone half the touch size. E.g. 720 px gives 122.4, 30.6 and 15.3.
            mjoystick.zoneRadius = Screen.height * 0.17f;
            mjoystick.TouchSize = Screen.height *0.17f/ 4;
            mjoystick.deadZone = Screen.height * 0.17f / 4 / 2;
            Debug.Log("name=" + mjoystick.name);
        }
    }
    public   void HideTarget()
    {
        show_target = false;
    }

    public void DelayWin()
    {
        Mode = 2;
    }


    public void OnGUI()
	{
        modestatic = Mode;
        // Skin and font settings are reapplied on every GUI event, with font sizes tied to screen
        // height.
        if (skin)
            GUI.skin = skin;
        GUI.skin.button.normal.textColor = Color.white;
        GUI.skin.box.fontSize =  Screen.height / 15;
        GUI.skin.button.fontSize = Screen.height / 17;

        Vector2 boxoffset = GUI.skin.box.contentOffset;
        boxoffset.y = Screen.height / 20;
        GUI.skin.box.contentOffset = boxoffset;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.skin.label.normal.textColor = Color.white;

		switch(Mode)
		{
		    case 0:
			    // Escape during play opens the pause dialog.
			    if(Input.GetKeyDown(KeyCode.Escape))
                {
                    Mode = 2;
                }
                // The victory flag stops this block from repeating while game_pass_cnt stays at or
                // below zero. Mode 3 draws nothing for the two seconds before DelayWin shows the
                // victory dialog.
                if (GameManager.game_pass_cnt <= 0 && !victory)
                {
                    game.Killed = 0;
                    victory = true;
                    Mode = 3;
                    flight.Game_Victory();

                    // Unlocks the next level only when the level played is the highest unlocked
                    // one, capped at maxlevel. E.g. pass_lv 5 with game_lv 5 becomes 6, while
                    // replaying level 3 leaves it at 5.
                    if (MenuStart.pass_lv == MenuStart.game_lv)
                    {
                        MenuStart.pass_lv = MenuStart.pass_lv + 1;
                        if(MenuStart.pass_lv> MenuStart.maxlevel)
                        {
                            MenuStart.pass_lv = MenuStart.maxlevel;
                        }
                    }
                    // The level score is added to the running total, and both totals are saved so
                    // MenuStart reads them back in its Start.
                    MenuStart.game_score += game.Score;

                    PlayerPrefs.SetInt("pass_lv", MenuStart.pass_lv);
                    PlayerPrefs.SetInt("game_score", MenuStart.game_score);


                    Invoke("DelayWin", 2);
                }
                // With a player, this frame enables controls and draws the HUD; without one, it
                // searches for the player again and draws nothing.
                if (play)
                {
                    EnableJoyStick();
                    play.Active = true;
                    GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                    GUI.skin.label.fontSize = (int)(kill_h * 0.3f);
                    // Picks the target icon by GameManager's target type, with enemyi for any
                    // other type.
                    if (GameManager.target_type == GameManager.TARGET_STARD)
                    {
                        GUI.DrawTexture(new Rect(kill_x, kill_y, kill_w, kill_h), enemym);
                    }
                    else if (GameManager.target_type == GameManager.TARGET_CANON)
                    {
                        GUI.DrawTexture(new Rect(kill_x, kill_y, kill_w, kill_h), enemyc);
                    }
                    else if (GameManager.target_type == GameManager.TARGET_DSTAR)
                    {
                        GUI.DrawTexture(new Rect(kill_x, kill_y, kill_w, kill_h), enemyd);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(kill_x, kill_y, kill_w, kill_h), enemyi);
                    }
                    GUI.Label(new Rect(kill_x, kill_y, kill_w, kill_h), " " + GameManager.game_pass_cnt);

                    if (hp_add_flg)
                    {
                        GUI.Label(new Rect(hp_x, hp_y, hp_w, hp_h), "HP+"+HP_Add);
                    }
                    // HP is clamped to 0..HPmax so the fill never goes negative or past the frame.
                    // E.g. HP 30, HPmax 100 and lifepw2 270 give an 81 px fill and hp_rate 0.3,
                    // which is drawn with the low texture because it is at or below 0.45.
                    int hp = Mathf.Clamp(play.GetComponent<DamageManager>().HP, 0, play.GetComponent<DamageManager>().HPmax);

                    float lifepwa = hp * lifepw2 / play.GetComponent<DamageManager>().HPmax;
                    float hp_rate = (float)hp / play.GetComponent<DamageManager>().HPmax;
                    GUI.DrawTexture(new Rect(lifepx,lifepy,lifepw,lifeph),gui_hpbot);
                    if (hp_rate > 0.45f)
                    {
                        GUI.DrawTexture(new Rect(lifepx2,lifepy2,lifepwa,lifeph2),gui_hpgood);

                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(lifepx2, lifepy2, lifepwa, lifeph2), gui_hplow);
                       
                    }
                    GUI.skin.label.fontSize = (int)lifeph/2;
                    GUI.skin.label.fontSize = (int)(lifeph*0.6f);
					GUI.skin.label.alignment= TextAnchor.UpperCenter;
					
                    GUI.Label(new Rect(lifepx,lifepy,lifepw,lifeph),"HP");
                    GUI.skin.label.fontSize = (int)(reloadh*0.6f);

					// With an empty magazine and a positive ReloadingProcess, shows (1 -
					// ReloadingProcess) * 100 floored; e.g. 0.25 shows "Reloading 75%".
					// Infinite-ammo weapons show no text in either branch.
					if(weapon.WeaponLists[weapon.CurrentWeapon].Ammo<=0 && weapon.WeaponLists[weapon.CurrentWeapon].ReloadingProcess>0)
					{
                        if (!weapon.WeaponLists[weapon.CurrentWeapon].InfinityAmmo)
                        {
                            GUI.Label(new Rect(reloadx, reloady, reloadw, reloadh), "Reloading " + Mathf.Floor((1 - weapon.WeaponLists[weapon.CurrentWeapon].ReloadingProcess) * 100) + "%");
                        }				
					}
					else
					{
                        if (!weapon.WeaponLists[weapon.CurrentWeapon].InfinityAmmo)
                        {
                            GUI.Label(new Rect(reloadx, reloady, reloadw, reloadh), weapon.WeaponLists[weapon.CurrentWeapon].Ammo.ToString());
                        }
					}
			    }
                else
                {
                    // Picks up a player that appears later and its weapon controller.
                    play = (PlayerController)FindObjectOfType(typeof(PlayerController));
                    if (play)
                        weapon = play.GetComponent<WeaponController>();
			    }
			    break;
			
		    // Disables the player and controls, frees the cursor and draws the full-screen
		    // backdrop. On victory it shows only a message; otherwise Restart reloads the current
		    // scene and Main menu loads mymenu, each also calling displayInterstitial.
		    case 1:
			    if (play)
                {
                    play.Active = false;
			    }
			    DisableJoyStick();
			    Screen.lockCursor = false;
                GUI.DrawTexture(rectDialogb, gui_dialogb);
			    if (victory) {

                    GUI.skin.label.alignment = TextAnchor.UpperCenter;
                    GUI.Label(rectDialogf, "Mission completed");
                }
                else
                {
                    GUI.Box(rectDialogf, "Game Over");

                    if (GUI.Button(new Rect(dialogx , dialogy1, dialogw, dialogh), "Restart"))
                    {
                        Application.LoadLevel (Application.loadedLevelName);
                        cls_TheActivity.CallStatic("displayInterstitial");
                    }

                    if (GUI.Button(new Rect(dialogx, dialogy2, dialogw, dialogh), "Main menu"))
                    {
                        Application.LoadLevel("mymenu");
                        cls_TheActivity.CallStatic("displayInterstitial");
                    }
                }
                


			    break;

            // Time.timeScale 0 freezes time-scaled updates while this dialog shows. Every exit
            // button sets it back to 1 first, because timeScale carries across scene loads.
            case 2:
                if (play)
                {
                    play.Active = false;
                }
                DisableJoyStick();
                Screen.lockCursor = false;
                Time.timeScale = 0;
                if (victory)
                {
                    GUI.skin.label.alignment = TextAnchor.UpperCenter;
                    GUI.skin.label.normal.textColor = Color.yellow; //victory color
                    // The victory text includes this level's score.
                    GUI.Label(rectDialogf, "Mission completed"+"\n\n + $"+game.Score);
                    if (GUI.Button(new Rect(dialogx, dialogy2, dialogw, dialogh), "Main menu"))
                    {
                        Time.timeScale = 1;
                        Mode = 0;
                        Application.LoadLevel("mymenu");
                        cls_TheActivity.CallStatic("displayInterstitial");
                    }
                }
                else
                {
                    GUI.DrawTexture(rectDialogb, gui_dialogb);
                    GUI.Box(rectDialogf, "Pause");
                    // Resume returns to the HUD and restores normal time.
                    if (GUI.Button(new Rect(dialogx, dialogy1, dialogw, dialogh), "Resume"))
                    {
                        Mode = 0; //back game
                        Time.timeScale = 1;
                    }

                    if (GUI.Button(new Rect(dialogx, dialogy2, dialogw, dialogh), "Main menu"))
                    {
                        Time.timeScale = 1;
                        Mode = 0;
                        Application.LoadLevel("mymenu");
                        cls_TheActivity.CallStatic("displayInterstitial");
                    }
                }
                break;
		}
    }

    /// <summary>
    /// Turns off the joystick and hides the five on-screen buttons. The activeSelf checks skip
    /// redundant SetActive calls, since this runs on every GUI event while a dialog shows.
    /// </summary>
    private void DisableJoyStick()
    {
        mjoystick.enable = false;
        if (S_Cam_But.activeSelf) { S_Cam_But.SetActive(false); }
        if (S_Wep_But.activeSelf) { S_Wep_But.SetActive(false); }
        if (SpeedUp_But.activeSelf) { SpeedUp_But.SetActive(false); }
        if (SpeedDn_But.activeSelf) { SpeedDn_But.SetActive(false); }
        if (Fire_But.activeSelf) { Fire_But.SetActive(false); }
    }

    private void EnableJoyStick()
    {
        // The joystick is re-enabled only when the control type setting isctype1 is 1; the buttons
        // are reshown regardless.
        if (MenuStart.isctype1 == 1)
        {
            mjoystick.enable = true;
        }

        if (!S_Cam_But.activeSelf) { S_Cam_But.SetActive(true); }
        if (!S_Wep_But.activeSelf) { S_Wep_But.SetActive(true); }
        if (!SpeedUp_But.activeSelf) { SpeedUp_But.SetActive(true); }
        if (!SpeedDn_But.activeSelf) { SpeedDn_But.SetActive(true); }
        if (!Fire_But.activeSelf) { Fire_But.SetActive(true); }
    }


    /// <summary>
    /// Repeated heals restart the 2-second timer and replace the shown amount, so the popup lasts
    /// two seconds after the latest heal.
    /// </summary>
    public void ShowHP(int hpAdd)
    {
        HP_Add = hpAdd;
        hp_add_flg = true;
        CancelInvoke("HideHP");
        Invoke("HideHP", 2);

    }
    private void HideHP()
    {
        hp_add_flg = false;
    }
}
