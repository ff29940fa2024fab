/*
 * Shows a full-screen background with one button that plays a click sound and loads the selectlv
 * scene. Background music starts if a clip is assigned, and Escape quits.
 */
using UnityEngine;

public class SelectLV : MonoBehaviour {
	public GUISkin skin;
	public AudioClip sound_btn;
	public AudioClip sound_bg;
	public Texture2D bg;
	// Use this for initialization
	void Start () {
		if(sound_bg){
			GetComponent<AudioSource>().clip=sound_bg;
			GetComponent<AudioSource>().Play();
			GetComponent<AudioSource>().volume=0.8f;
		}

 
    }
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}
	}
	
	void OnGUI(){
		GUI.skin=skin;
        if (bg)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg);
        }
        // The button has no text and draws with the skin's custom style named btn_gateo.
        if (GUI.Button (new Rect (0,0,100,100),string.Empty, "btn_gateo")){
			GetComponent<AudioSource>().PlayOneShot(sound_btn);
			Application.LoadLevel("selectlv");
		}
	}
}
