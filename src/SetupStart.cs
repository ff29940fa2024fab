/*
 * Fills in the settings or upgrade screen from the static state held in MenuStart. Start shows one
 * of two groups, chosen by MenuStart.setting_mode, and sets the matching title. It then gives
 * every Image on each toggle button the sprite that matches its stored flag, writes the four level
 * labels and sets the slider to control_sen. OnGUI keeps the gold label in step with game_score
 * while in upgrade mode, so spending made by the upgrade buttons shows up without Start running
 * again.
 */
using UnityEngine;
using UnityEngine.UI;


public class SetupStart : MonoBehaviour {

	public GUISkin skin;

	public GameObject Music_But;
	public GameObject YReverse_But;
	public GameObject XReverse_But;
	public GameObject CType_But;
	public GameObject Slider;
	
	public GameObject PLV;
	public GameObject MLV;
	public GameObject LLV;
	public GameObject HLV;

	public GameObject TileText;
	public GameObject GoldenText;

	public GameObject SettingG;
	public GameObject UpgradeG;


	public Sprite musicOn;
	public Sprite musicOf;
	public Sprite ctype1;
	public Sprite ctype2;
	public Sprite YROn;
	public Sprite YROf;

	Text instruction;
	Slider myslider;

	void Start () {

		// Any mode other than MODE_SETTINGS, not only MODE_UPGRADE, falls through to the upgrade
		// group.
		if (MenuStart.setting_mode == MenuStart.MODE_SETTINGS) {
			SettingG.SetActive(true);
			UpgradeG.SetActive(false);
			instruction = TileText.GetComponent<Text>();
			instruction.text = "Settings";
		}
		else {
			SettingG.SetActive(false);
			UpgradeG.SetActive(true);
			instruction = TileText.GetComponent<Text>();
			instruction.text = "Upgrade";
		}


		// Every Image on the button object and its children gets the same sprite; a value of 1
		// means on, and anything else means off.
		if (MenuStart.ismusic == 1) {
			Image[] imgs = Music_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = musicOn;
			}
		}
		else {
			Image[] imgs = Music_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = musicOf;
			}
		}

		// Only 1 selects ctype1; the toggle alternates between 1 and 2, and any other value shows
		// ctype2.
		if (MenuStart.isctype1 == 1) {
			Image[] imgs = CType_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = ctype1;
			}
		}
		else {
			Image[] imgs = CType_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = ctype2;
			}
		}

		// The X reverse button uses the same on and off sprites as the Y reverse button.
		if (MenuStart.isXReverse == 1) {
			Debug.Log("x == 1");
			Image[] imgs = XReverse_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = YROn;
			}
		}
		else {
			Debug.Log("x == 0");
			Image[] imgs = XReverse_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = YROf;
			}
		}

		if (MenuStart.isYReverse == 1) {
			Image[] imgs = YReverse_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = YROn;
			}
		}
		else {
			Image[] imgs = YReverse_But.GetComponentsInChildren<Image>();
			foreach (Image img in imgs)
			{
				img.sprite = YROf;
			}
		}

		instruction = PLV.GetComponent<Text>();
		// A level at or above its cap reads LV MAX; otherwise, for example, plane_lv 7 gives " Lv
		// 7/20", with a leading space. The base level caps at 10 instead of 20.
		if (MenuStart.plane_lv >= 20) {
			instruction.text = "LV MAX";
		}else {
			instruction.text = " Lv " + MenuStart.plane_lv + "/20";
		}

		instruction = MLV.GetComponent<Text>();
		if (MenuStart.base_lv >= 10) {
			instruction.text = "LV MAX";
		}else {
			instruction.text = " Lv " + MenuStart.base_lv + "/10";
		}

		instruction = LLV.GetComponent<Text>();
		if (MenuStart.laser_lv >= 20) {
			instruction.text = "LV MAX";
		}else {
			instruction.text = " Lv " + MenuStart.laser_lv + "/20";
		}

		instruction = HLV.GetComponent<Text>();
		if (MenuStart.light_lv >= 20) {
			instruction.text = "LV MAX";
		}else {
			instruction.text = " Lv " + MenuStart.light_lv + "/20";
		}
		myslider = Slider.GetComponent<Slider>();
		// control_sen is an integer, so the slider starts on a whole step; TouchEvent reads the
		// value back when the player leaves.
		myslider.value = MenuStart.control_sen;
	}

	/// <summary>
	/// OnGUI can run several times per frame, so the label is rewritten on each GUI event, and a
	/// score change shows up at once.
	/// </summary>
	void OnGUI() {
		if (MenuStart.setting_mode == MenuStart.MODE_UPGRADE) {
			instruction = GoldenText.GetComponent<Text>();
			instruction.text = "" + MenuStart.game_score;
		}
	}
}
