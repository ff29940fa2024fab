/*
 * Handles UI button presses by editing the static settings, levels and score in MenuStart and
 * saving them through PlayerPrefs. The navigation handlers set MenuStart.setting_mode before
 * loading the setup scene, and SetupStart reads that mode to pick the settings or upgrade group.
 * The toggle handlers flip a flag and swap the sprites on the matching button, using the same
 * sprite choices SetupStart makes at start. The upgrade handlers spend game_score on a level and
 * save both values right away, while the toggle flags and the sensitivity are written only when
 * leaving for the menu. Each handler first plays sound_btn through the attached AudioSource.
 */
using UnityEngine;

using UnityEngine.UI;

public class TouchEvent : MonoBehaviour {

	public GameObject Music_But;
	public GameObject YReverse_But;
	public GameObject XReverse_But;
	public GameObject CType_But;
	public GameObject Slider;

	public GameObject PLV;
	public GameObject MLV;
	public GameObject LLV;
	public GameObject HLV;

	public Sprite musicOn;
	public Sprite musicOf;
	public Sprite YROn;
	public Sprite YROf;
	public Sprite ctype1;
	public Sprite ctype2;

	public AudioClip sound_btn;

	Text instruction;

	public void Update () {
		// Unity also reports the Android back button as Escape, so it leaves through the same
		// saving path as the menu button.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			But_GoMenu_P();
		}
	}
	public void But_GoSetup_P() {
		audio.PlayOneShot(sound_btn);
		MenuStart.setting_mode = MenuStart.MODE_SETTINGS;
		Application.LoadLevel("setup");
	}

	public void But_GoUpgrade_P() {
		audio.PlayOneShot(sound_btn);
		MenuStart.setting_mode = MenuStart.MODE_UPGRADE;
		Application.LoadLevel("setup");
	}

	public void But_GoMenu_P() {
		audio.PlayOneShot(sound_btn);
		// The toggle flags reach PlayerPrefs only in this handler; the toggle handlers change the
		// in-memory values alone.
		PlayerPrefs.SetInt("ismusic",MenuStart.ismusic);
		PlayerPrefs.SetInt("isXReverse",MenuStart.isXReverse);
		PlayerPrefs.SetInt("isYReverse",MenuStart.isYReverse);
		PlayerPrefs.SetInt("isctype1",MenuStart.isctype1);

		float confl = Slider.GetComponent<Slider>().value;
		// A slider value outside 0 to 10 falls back to 5. Inside that range, the cast truncates,
		// so 7.8 is stored as 7.
		if (confl < 0 || confl > 10) {
			confl = 5f;
		}
		MenuStart.control_sen = (int)confl;

		PlayerPrefs.SetInt("control_sen", MenuStart.control_sen);
		Application.LoadLevel("mymenu");

	}

	public void But_MusicToggle_P() {
		audio.PlayOneShot(sound_btn);
		// Any value other than 1 counts as off, so after one press the flag is always 0 or 1.
		if (MenuStart.ismusic == 1) {
			MenuStart.ismusic = 0;
			Image[] imgs = Music_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = musicOf;
			}
		}
		else {
			MenuStart.ismusic = 1;
			Image[] imgs = Music_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = musicOn;
			}
		}
	}

	public void But_CtypeToggle_P() {
		audio.PlayOneShot(sound_btn);
		if (MenuStart.isctype1 == 1) {
			// This flag alternates between 1 and 2, not 0 and 1, and SetupStart treats every value
			// except 1 as the second type.
			MenuStart.isctype1 = 2;
			Image[] imgs = CType_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = ctype2;
			}
		}
		else {
			MenuStart.isctype1 = 1;
			Image[] imgs = CType_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = ctype1;
			}
		}
	}

	public void But_XRToggle_P() {
		audio.PlayOneShot(sound_btn);
		// The X reverse button shows the same on and off sprites as the Y reverse button.
		if (MenuStart.isXReverse == 1) {
			MenuStart.isXReverse = 0;
			Image[] imgs = XReverse_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = YROf;
			}
		}
		else {
			MenuStart.isXReverse = 1;
			Image[] imgs = XReverse_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = YROn;
			}
		}
	}

	public void But_YRToggle_P() {
		audio.PlayOneShot(sound_btn);
		if (MenuStart.isYReverse == 1) {
			MenuStart.isYReverse = 0;
			Image[] imgs = YReverse_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = YROf;
			}
		}
		else {
			MenuStart.isYReverse = 1;
			Image[] imgs = YReverse_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = YROn;
			}
		}
	}

	public void But_Upgrade_P() {
		audio.PlayOneShot(sound_btn);
		// Costs 2000 with a cap of 20. For example, with game_score 4500 and plane_lv 19, a press
		// leaves a score of 2500 and level 20, and the label reads LV MAX; later presses do
		// nothing. A failed check still plays the sound.
		if (MenuStart.game_score >= 2000 && MenuStart.plane_lv < 20) {
			MenuStart.game_score -= 2000;
			MenuStart.plane_lv ++;
			PlayerPrefs.SetInt("plane_lv", MenuStart.plane_lv);
			PlayerPrefs.SetInt("game_score", MenuStart.game_score);
			instruction = PLV.GetComponent<Text>();
			if (MenuStart.plane_lv >= 20) {
				instruction.text = "LV MAX";
			}else {
				instruction.text = " Lv " + MenuStart.plane_lv + "/20";
			}
		}
	}

	public void But_Upgrade_S() {
		audio.PlayOneShot(sound_btn);
		// The base level costs 2000 and caps at 10, half the cap of the other upgrades.
		if (MenuStart.game_score >= 2000 && MenuStart.base_lv < 10) {
			MenuStart.game_score -= 2000;
			MenuStart.base_lv ++;
			PlayerPrefs.SetInt("base_lv", MenuStart.base_lv);
			PlayerPrefs.SetInt("game_score", MenuStart.game_score);
			instruction = MLV.GetComponent<Text>();
			if (MenuStart.base_lv >= 10) {
				instruction.text = "LV MAX";
			}else {
				instruction.text = " Lv " + MenuStart.base_lv + "/10";
			}
		}
	}

	public void But_Upgrade_L() {
		audio.PlayOneShot(sound_btn);
		// The laser level costs 3000 and caps at 20, so a full purchase from level 0 spends 60000.
		if (MenuStart.game_score >= 3000 && MenuStart.laser_lv < 20) {
			MenuStart.game_score -= 3000;
			MenuStart.laser_lv ++;
			PlayerPrefs.SetInt("laser_lv", MenuStart.laser_lv);
			PlayerPrefs.SetInt("game_score", MenuStart.game_score);
			instruction = LLV.GetComponent<Text>();
			if (MenuStart.laser_lv >= 20) {
				instruction.text = "LV MAX";
			}else {
				instruction.text = " Lv " + MenuStart.laser_lv + "/20";
			}
		}
	}

	public void But_Upgrade_H() {
		audio.PlayOneShot(sound_btn);
		// The light level uses the same 3000 cost and cap of 20 as the laser level.
		if (MenuStart.game_score >= 3000 && MenuStart.light_lv < 20) {
			MenuStart.game_score -= 3000;
			MenuStart.light_lv ++;
			PlayerPrefs.SetInt("light_lv", MenuStart.light_lv);
			PlayerPrefs.SetInt("game_score", MenuStart.game_score);
			instruction = HLV.GetComponent<Text>();
			if (MenuStart.light_lv >= 20) {
				instruction.text = "LV MAX";
			}else {
				instruction.text = " Lv " + MenuStart.light_lv + "/20";
			}
		}
	}


}
