using UnityEngine;

/// <summary>
/// Sits beside MenuStart on the menu's object: shows the loading message and loads the game scene,
/// where GameManager builds the mission chosen in MenuStart.game_lv.
/// </summary>
public class StartGame : MonoBehaviour {
	private string message;

	public void Test(string text) {
		message = text;
		Application.LoadLevel("game");
	}

	void OnGUI() {
		if (message != null) {
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height), message);
		}
	}
}
