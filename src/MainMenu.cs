using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu, the first scene: loads the saved state and leads to the other screens.
/// </summary>
public class MainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameManager.InitGameManager ();
		PlayerManager.InitPlayerManager ();
		new MusicController ().setVolume ();
	}

	public void GoToLevelSelect () {
		SceneManager.LoadScene (1);
	}

	public void GoToUpgrades () {
		SceneManager.LoadScene (2);
	}

	public void GoToSettings () {
		SceneManager.LoadScene (3);
	}

	// Turns the music on and off, and keeps the choice
	public void ToggleSound () {
		GameManager.SOUND = GameManager.SOUND == 1 ? 0 : 1;
		GameManager.SavePreferences ();
		new MusicController ().setVolume ();
	}
}
