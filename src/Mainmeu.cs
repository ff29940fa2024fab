/*
 * Draws a main menu with a centred logo above three stacked buttons, each loading its own scene:
 * Classic, Modern or Invasion.
 */
using UnityEngine;

public class Mainmeu : MonoBehaviour {
    public GUISkin skin;
	public Texture2D Logo;

    private float iconX, iconY1, iconY2, iconY3;
    private float iconW, iconH;
	// Use this for initialization
	void Start () {
        // Buttons are half the screen wide and centred; the lower half of the screen, less 80 px,
        // is split into three heights with 20 px gaps. E.g. height 800 gives iconH 320 / 3 = 106
        // (integer division) and rows at 420, 546 and 672.
        iconW = Screen.width / 2;
        iconX = Screen.width / 2 - Screen.width / 2 / 2;
        iconH = (Screen.height / 2 - 80)/3;
        iconY1 = Screen.height/2 +20;
        iconY2 = iconY1 + iconH + 20;
        iconY3 = iconY2 + iconH + 20;

        Debug.Log("Screen width=" + Screen.width);
        Debug.Log("iconX=" + iconX);
        Debug.Log("iconW=" + iconW);

    }
	
	// Update is called once per frame
	void Update () {
	}

    public void OnGUI()
    {
        if (skin)
            GUI.skin = skin;
        GUI.skin.label.fontSize = Screen.height / 10;
        GUI.skin.button.fontSize = Screen.height / 10;
        // Draws the logo at native size, centred horizontally, with its top 150 px above the
        // screen middle.
        GUI.DrawTexture(new Rect(Screen.width / 2 - Logo.width/2, Screen.height / 2-150, Logo.width, Logo.height), Logo);
		if (GUI.Button (new Rect(iconX, iconY1, iconW, iconH), "Classic")) {
			Application.LoadLevel("Classic");
		}	

        if (GUI.Button(new Rect(iconX, iconY2, iconW, iconH), "Modern"))
        {
            Application.LoadLevel("Modern");
        }

        if (GUI.Button(new Rect(iconX, iconY3, iconW, iconH), "Invasion"))
        {
            Application.LoadLevel("Invasion");
        }
    }
}
