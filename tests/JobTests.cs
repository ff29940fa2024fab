// One short test a job, run through the example host as a player would, then the rules the jobs rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine, the host and the game all keep static state, which is why the assembly attribute
/// makes the tests run one at a time.
/// </summary>
public class JobTests
{
    /// <summary>
    /// PlayerPrefs, time scale, quit and axes are reset, then the menu is loaded. The first test
    /// relies on that load to set MenuStart's statics from the now-empty prefs.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.quit = false;
        Input.axes.Clear();
        Host.Do("load mymenu");
    }

    static T Find<T>() where T : Component { return (T)Object.FindObjectOfType(typeof(T)); }
    /// <summary>
    /// Only live objects are searched, so a destroyed object gives null; the kill tests rely on
    /// this.
    /// </summary>
    static GameObject Named(string name) { return Engine.Objects.FirstOrDefault(go => go.name == name); }
    static string TextOf(string name) { return Named(name).GetComponent<Text>().text; }
    static string SpriteOf(string name) { return Named(name).GetComponent<Image>().sprite.name; }
    static GUI.Draw Drawn(string text) { return GUI.drawn.FirstOrDefault(d => d.text == text); }
    /// <summary>
    /// Clicks one unit inside the top-left corner of the rect last drawn with that text. If no such
    /// text was drawn in the last frame, Drawn gives null and this throws.
    /// </summary>
    static string Click(string text) { Rect r = Drawn(text).rect; return Host.Do("click " + (r.x + 1) + " " + (r.y + 1)); }

    // A saved game: the menu loads again from these PlayerPrefs.
    static void Saved(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        // The menu is reloaded so its scripts read the prefs just written.
        Host.Do("load mymenu");
    }

    static string Mission(int level)
    {
        // The level is set before the load because the game scene reads it while building the
        // mission.
        MenuStart.game_lv = level;
        return Host.Do("load game");
    }

    [Fact]
    public void MenuLoadsSavedProgressWithFirstRunDefaults()
    {
        // The order is game_lv, pass_lv, game_score, ismusic, isXReverse, control_sen, isctype1.
        Assert.Equal(new[] { 1, 1, 0, 1, 0, 5, 1 }, new[] { MenuStart.game_lv, MenuStart.pass_lv, MenuStart.game_score, MenuStart.ismusic,
            MenuStart.isXReverse, MenuStart.control_sen, MenuStart.isctype1 });
        Saved(("pass_lv", 30), ("game_score", 900));
        // A saved pass_lv of 30 is expected to come back as 18.
        Assert.Equal(18, MenuStart.pass_lv);
        Assert.Equal("900", TextOf("GoldenText"));
    }

    [Fact]
    public void MenuArrowsWrapAroundTheLevels()
    {
        // From level 1, "<" wraps to 18, which is above pass_lv 1, so the lock icon is drawn.
        Click("<");
        Assert.Equal(18, MenuStart.game_lv);
        Assert.NotNull(Drawn("lockicon"));
        Click(">");
        Assert.Equal(1, MenuStart.game_lv);
    }

    [Fact]
    public void AttackOnALockedLevelOnlyClicks()
    {
        // From level 1, ">" goes to level 2, which is locked with pass_lv 1; its button reads
        // "Attack 2-18".
        Click(">");
        string shown = Click("Attack 2-18");
        Assert.Equal("mymenu", Application.loadedLevelName);
        Assert.Contains("sound sound_btn", shown);
        Assert.Equal(-1, PlayerPrefs.GetInt("game_lv", -1));
    }

    [Fact]
    public void AttackOnAnUnlockedLevelStartsTheMission()
    {
        Saved(("pass_lv", 3), ("game_lv", 3));
        GameObject upgrade = Named("UpgradS"), settings = Named("SettingS");
        string shown = Click("Attack 3-18");
        // Step reports the menu's last frame before loading, so the text up to the scene header is
        // the menu's final frame.
        string menuFrame = shown.Substring(0, shown.IndexOf("== scene game"));
        Assert.Contains("\"Loading game\"", menuFrame);
        Assert.DoesNotContain("button", menuFrame);
        Assert.False(upgrade.activeSelf || settings.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("game_lv", 0));
        Assert.Equal(GameManager.TARGET_STARD, GameManager.target_type);
    }

    [Fact]
    public void EscapeQuitsFromTheMenu()
    {
        // The "\r" is removed so the check also passes with Windows line endings.
        Assert.EndsWith("quit\n\n", Host.Do("key Escape").Replace("\r", ""));
    }

    [Fact]
    public void SettingsScreenFollowsTheSavedValues()
    {
        Saved(("ismusic", 0), ("isctype1", 2), ("isXReverse", 1), ("control_sen", 7));
        Host.Do("press But_GoSetup_P");
        Assert.Equal("Settings", TextOf("TileText"));
        Assert.True(Named("SettingG").activeSelf && !Named("UpgradeG").activeSelf);
        Assert.Equal(new[] { "musicOf", "ctype2", "YROn", "YROn" }, new[] { "Music_But", "CType_But", "XReverse_But", "YReverse_But" }.Select(SpriteOf));
        Assert.Equal(7, Named("Slider").GetComponent<Slider>().value);
    }

    [Fact]
    public void TogglesFlipAndGoingBackSavesThem()
    {
        Host.Do("press But_GoSetup_P");
        // Each setting is pressed once; the asserts give the values and sprites that result.
        foreach (string toggle in new[] { "Music", "Ctype", "XR", "YR" }) Host.Do("press But_" + toggle + "Toggle_P");
        Assert.Equal(new[] { 0, 2, 1, 0 }, new[] { MenuStart.ismusic, MenuStart.isctype1, MenuStart.isXReverse, MenuStart.isYReverse });
        Assert.Equal(new[] { "musicOf", "ctype2", "YROn", "YROf" }, new[] { "Music_But", "CType_But", "XReverse_But", "YReverse_But" }.Select(SpriteOf));
        // 7.8 is expected to be saved as 7, with the fraction dropped.
        Named("Slider").GetComponent<Slider>().value = 7.8f;
        Assert.Contains("== scene mymenu", Host.Do("press But_GoMenu_P"));
        Assert.Equal(new[] { 0, 2, 1, 0, 7 }, new[] { "ismusic", "isctype1", "isXReverse", "isYReverse", "control_sen" }.Select(k => PlayerPrefs.GetInt(k, -1)));
    }

    [Fact]
    public void SensitivityOutsideTheRangeFallsBackToFive()
    {
        Host.Do("press But_GoSetup_P");
        // 10.5 is outside the accepted range, so 5 is expected to be saved; Escape also leaves the
        // settings screen.
        Named("Slider").GetComponent<Slider>().value = 10.5f;
        Host.Do("key Escape");
        Assert.Equal(5, PlayerPrefs.GetInt("control_sen", -1));
        Assert.Equal("mymenu", Application.loadedLevelName);
    }

    [Fact]
    public void UpgradeScreenShowsLevelsAndPoints()
    {
        Saved(("game_score", 5000), ("plane_lv", 20), ("base_lv", 3));
        Host.Do("press But_GoUpgrade_P");
        Assert.Equal("Upgrade", TextOf("TileText"));
        Assert.True(Named("UpgradeG").activeSelf && !Named("SettingG").activeSelf);
        Assert.Equal(new[] { "LV MAX", " Lv 3/10", " Lv 1/20", "5000" }, new[] { "PLV", "MLV", "LLV", "GoldenText" }.Select(TextOf));
    }

    [Fact]
    public void UpgradesSpendPointsOnlyWhenTheySufficeAndUnderTheCap()
    {
        Saved(("game_score", 5000), ("base_lv", 10));
        Host.Do("press But_GoUpgrade_P");
        Host.Do("press But_Upgrade_S");
        Host.Do("press But_Upgrade_P");
        // base_lv is already 10, the cap, so pressing "S" changes nothing. Plane level 1 becomes
        // 2, and 5000 - 3000 = 2000 points are spent.
        Assert.Equal(new[] { 10, 2, 3000 }, new[] { MenuStart.base_lv, PlayerPrefs.GetInt("plane_lv", 0), PlayerPrefs.GetInt("game_score", 0) });
        Assert.Equal(" Lv 2/20", TextOf("PLV"));
        Host.Do("press But_Upgrade_H");
        Host.Do("press But_Upgrade_L");
        // The remaining 3000 points go on "H", which raises light_lv to 2 and leaves 0, so "L"
        // leaves laser_lv at 1.
        Assert.Equal(new[] { 2, 1, 0 }, new[] { MenuStart.light_lv, MenuStart.laser_lv, PlayerPrefs.GetInt("game_score", -1) });
        Assert.Equal("0", TextOf("GoldenText"));
    }

    [Fact]
    public void MissionSetupPlacesTheLevelsTargetsAndScenery()
    {
        Mission(7);
        // Level 7 places three live cannon copies, a goal of 2 cannon kills, and no sun; the sun
        // is destroyed, so it tests false.
        Assert.Equal(3, Engine.Objects.Count(go => go.name == "Canon(Clone)"));
        Assert.Equal(new[] { 2, GameManager.TARGET_CANON }, new[] { GameManager.game_pass_cnt, GameManager.target_type });
        Assert.False(Find<GameManager>().sun);
        Mission(6);
        // Level 6 is expected to move the sun to x 3236 and lock weapons.
        Assert.Equal(3236f, Find<GameManager>().sun.transform.position.x);
        Assert.True(GameManager.weapon_lock);
        Assert.NotNull(Named("startDestroyer2(Clone)"));
    }

    [Fact]
    public void LevelOutsideTheRangeOnlySetsTheGoal()
    {
        Mission(7);
        // Level 19 keeps the built scenery (sun and DeathStar still live) and is expected to set
        // only the goal of 35 cannon kills.
        Mission(19);
        Assert.Equal(new[] { 35, GameManager.TARGET_CANON }, new[] { GameManager.game_pass_cnt, GameManager.target_type });
        Assert.True(Find<GameManager>().sun && Find<GameManager>().DeathStar);
    }

    [Fact]
    public void EveryKillScoresButOnlyTargetKillsCountTowardTheGoal()
    {
        Mission(3);
        // At level 3, a fighter kill and a destroyer kill give 500 points and 2 kills, but only
        // the destroyer lowers the goal, from 2 to 1.
        Host.Do("kill fighter1");
        Host.Do("kill startDestroyer1");
        GameManager game = Find<GameManager>();
        Assert.Equal(new[] { 500, 2, 1 }, new[] { game.Score, game.Killed, GameManager.game_pass_cnt });
        Host.Do("kill startDestroyer1(Clone)");
        Assert.Equal(0, GameManager.game_pass_cnt);
        Mission(7);
        Host.Do("kill fighter1");
        Assert.Equal(2, GameManager.game_pass_cnt);
        // At level 11 only the DeathStar Flighter copy counts toward the goal; the fighter does
        // not.
        Mission(11);
        Host.Do("kill fighter1");
        Host.Do("kill DeathStar Flighter(Clone)");
        Assert.Equal(3, GameManager.game_pass_cnt);
        Mission(1);
        Host.Do("kill startDestroyer1");
        Assert.Equal(4, GameManager.game_pass_cnt);
    }

    [Fact]
    public void PlayersKillHealsUpToTheMaximumAndShowsIt()
    {
        Mission(1);
        DamageManager damage = Find<PlayerController>().GetComponent<DamageManager>();
        damage.HP = 50;
        // The player's kill raises HP from 50 to 70 and draws "HP+20"; after 2 s, that is 100
        // frames, the label is gone.
        Assert.Contains("\"HP+20\"", Host.Do("kill fighter1"));
        Assert.Equal(70, damage.HP);
        Assert.Null(Named("fighter1"));
        Assert.DoesNotContain("HP+20", Host.Do("wait 2"));
        damage.HP = 95;
        Host.Do("kill fighter2");
        // 95 + 20 is capped at 100.
        Assert.Equal(100, damage.HP);
    }

    [Fact]
    public void KillByAnotherObjectAddsNothing()
    {
        Mission(1);
        // The killer is another fighter, so score stays 0 and level 1's goal stays 5, though the
        // fighter still dies.
        Named("fighter1").GetComponent<EnemyDead>().OnDead(Named("fighter2"));
        Assert.Equal(new[] { 0, 5 }, new[] { Find<GameManager>().Score, GameManager.game_pass_cnt });
        Assert.Null(Named("fighter1"));
    }

    [Fact]
    public void CannonComesBackAtItsPlaceFiveSecondsLater()
    {
        Mission(7);
        Vector3 place = Named("Canon(Clone)").transform.position;
        Host.Do("kill Canon(Clone)");
        // After 4.9 s, that is 245 frames, the killed cannon is still missing. After 5 more frames
        // it is back at its old z, and the following 10 s bring no further copies.
        Host.Do("wait 4.9");
        Assert.Equal(2, Engine.Objects.Count(go => go.name == "Canon(Clone)"));
        Host.Do("wait 0.1");
        Assert.Equal(place.z, Engine.Objects.Last(go => go.name == "Canon(Clone)").transform.position.z);
        Host.Do("wait 10");
        Assert.Equal(3, Engine.Objects.Count(go => go.name == "Canon(Clone)"));
    }

    [Fact]
    public void HudShowsHealthTargetAmmoAndControls()
    {
        Mission(1);
        Find<PlayerController>().GetComponent<DamageManager>().HP = 45;
        Find<EasyJoystick>().enable = false;
        // One frame is run so the HUD draws with the changed HP and joystick.
        Host.Do("wait 0.02");
        // The HP frame is 240 wide at plane level 1. The fill at HP 45 of 100 is 216 × 0.45 =
        // 97.2.
        Assert.Equal(240f, Drawn("gui_hpbot").rect.width, 3);
        Assert.Equal(216f * 0.45f, Drawn("gui_hplow").rect.width, 3);
        Assert.NotNull(Drawn("enemyi"));
        Assert.NotNull(Drawn(" 5"));
        Assert.NotNull(Drawn("30"));
        // The zone radius is 17% of the 480-pixel screen height, 81.6. The HUD turns the joystick
        // back on for the default control type.
        Assert.Equal(480 * 0.17f, Find<EasyJoystick>().zoneRadius);
        Assert.True(Find<EasyJoystick>().enable && Named("Fire_But").activeSelf);
    }

    [Fact]
    public void HudFollowsUpgradesReloadingAndControlType()
    {
        MenuStart.plane_lv = 12;
        MenuStart.isctype1 = 2;
        Mission(7);
        Find<EasyJoystick>().enable = false;
        Weapon weapon = Find<WeaponController>().WeaponLists[0];
        weapon.Ammo = 0;
        weapon.ReloadingProcess = 0.25f;
        Host.Do("wait 0.02");
        // At plane_lv 12 the HP frame is expected to be 600 wide. Control type 2 keeps the
        // joystick off.
        Assert.Equal(600f, Drawn("gui_hpbot").rect.width, 3);
        Assert.NotNull(Drawn("enemyc"));
        // With 0 ammo and reload progress 0.25, the HUD is expected to show 75%, that is 1 - 0.25.
        Assert.NotNull(Drawn("Reloading 75%"));
        Assert.False(Find<EasyJoystick>().enable);
        weapon.InfinityAmmo = true;
        Host.Do("wait 0.02");
        Assert.DoesNotContain(GUI.drawn, d => d.text.StartsWith("Reloading"));
    }

    [Fact]
    public void EscapePausesAndResumeRestoresPlay()
    {
        Mission(1);
        Host.Do("key Escape");
        Assert.NotNull(Drawn("Pause"));
        // Pausing stops time, so Frame skips FixedUpdate and advances Time.time by 0.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find<PlayerController>().Active || Find<EasyJoystick>().enable || Named("S_Cam_But").activeSelf);
        Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find<PlayerController>().Active && Named("S_Cam_But").activeSelf);
    }

    [Fact]
    public void PauseMainMenuRestoresTimeAndShowsAnAd()
    {
        Mission(1);
        Host.Do("key Escape");
        string shown = Click("Main menu");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("== scene mymenu", shown);
        // The ad call is only recorded as a class and method name, and the host prints it with the
        // scene change.
        Assert.Contains("ad com.leo.mygame.spaceship.AdsStart.displayInterstitial", shown);
    }

    [Fact]
    public void VictorySavesProgressOnceThenShowsTheResult()
    {
        Mission(1);
        // Five fighter kills finish level 1's goal of 5. pass_lv 2 and 1250 points (5 × 250) are
        // saved at once.
        for (int i = 1; i <= 5; i++) Host.Do("kill fighter" + i);
        Assert.Equal(new[] { 2, 1250 }, new[] { PlayerPrefs.GetInt("pass_lv", 0), PlayerPrefs.GetInt("game_score", 0) });
        // The result waits 2 s: 1.9 s (95 frames) is not enough, and 5 more frames show it.
        Assert.DoesNotContain("Mission completed", Host.Do("wait 1.9"));
        Assert.Contains("\"Mission completed\\n\\n + $1250\"", Host.Do("wait 0.1"));
        Assert.Equal(1250, MenuStart.game_score);
        Assert.Contains("== scene mymenu", Click("Main menu"));
    }

    [Fact]
    public void OnlyBeatingTheHighestLevelUnlocksTheNextUpTo18()
    {
        MenuStart.pass_lv = 3;
        Mission(1);
        Host.Do("kill fighter1");
        // Forcing the goal to 0 wins a level lower than pass_lv 3, so 3 is saved unchanged.
        GameManager.game_pass_cnt = 0;
        Host.Do("wait 0.02");
        Assert.Equal(3, PlayerPrefs.GetInt("pass_lv", 0));
        MenuStart.pass_lv = 18;
        Mission(18);
        // Beating level 18 with pass_lv 18 still saves 18, the cap.
        GameManager.game_pass_cnt = 0;
        Host.Do("wait 0.02");
        Assert.Equal(18, PlayerPrefs.GetInt("pass_lv", 0));
    }

    [Fact]
    public void GameOverOffersRestartAndMainMenu()
    {
        Mission(1);
        Host.Do("gameover");
        Assert.NotNull(Drawn("Game Over"));
        Assert.NotNull(Drawn("Main menu"));
        Assert.Contains("== scene game", Click("Restart"));
        Host.Do("gameover");
        Assert.Contains("== scene mymenu", Click("Main menu"));
    }

    [Fact]
    public void TitleMenuButtonsLoadTheirScenes()
    {
        Host.Do("load title");
        // These scenes are not in the host's scene table, so Step reports each request and stays
        // on the title scene.
        foreach (string scene in new[] { "Classic", "Modern", "Invasion" })
            Assert.Contains("scene " + scene + " was asked for", Click(scene));
    }

    [Fact]
    public void LevelSelectPlaysMusicReloadsAndQuits()
    {
        Assert.Contains("sound sound_bg", Host.Do("load selectlv"));
        // A click at (50, 50) is expected to play the button sound and ask for selectlv again,
        // which the host reloads in the same reply.
        string shown = Host.Do("click 50 50");
        Assert.Contains("sound sound_btn\n== scene selectlv", shown.Replace("\r", ""));
        Host.Do("key Escape");
        Assert.True(Application.quit);
    }

    [Fact]
    public void CameraProjectionIsTheOrthographicViewOfSize5()
    {
        Mission(1);
        Matrix4x4 m = Camera.main.projectionMatrix;
        // A height of 10 (orthographic size 5 × 2) gives m11 = 2 / 10 = 0.2. m00 = 2 / 13.3333
        // means a view 13.3333 wide, 4/3 of that height.
        Assert.Equal(2 / 13.3333f, m.m00, 4);
        Assert.Equal(0.2f, m.m11, 4);
        Assert.Equal(1f, m.m33);
    }

    [Fact]
    public void HeldAxisTurnsThePlaneAndItFliesForward()
    {
        Mission(1);
        Rigidbody body = Find<PlayerController>().GetComponent<Rigidbody>();
        Host.Do("axis Horizontal 1");
        Quaternion turn = Quaternion.identity;
        // One frame at Horizontal 1 is expected to turn the body by 2 degrees about y and -2 about
        // z, and to set its speed to 100 along its new forward.
        turn.eulerAngles = new Vector3(0, 2, -2);
        Assert.Equal(new[] { turn.x, turn.y, turn.z, turn.w }, new[] { body.rotation.x, body.rotation.y, body.rotation.z, body.rotation.w });
        Vector3 forward = body.rotation * Vector3.forward;
        Assert.Equal(forward.x * 100, body.velocity.x, 4);
        Assert.Equal(forward.z * 100, body.velocity.z, 4);
        Host.Do("axis Horizontal 0");
        // Releasing the axis keeps the heading the plane already has.
        Assert.Equal(turn.y, body.rotation.y);
    }

    [Fact]
    public void PlanesBringTheirPilots()
    {
        // This object is created outside any scene builder and stays live until the next Load.
        // AddComponent follows RequireComponent attributes, so the plane types are expected to
        // bring in PlayerManager and AIController.
        GameObject plane = new GameObject("plane");
        plane.AddComponent<Plane_Player>();
        plane.AddComponent<Plane_AI>();
        Assert.True(plane.GetComponent<PlayerManager>() && plane.GetComponent<AIController>());
    }
}
