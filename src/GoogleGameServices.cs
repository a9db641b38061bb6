using UnityEngine;

/// <summary>
/// Signs the player in to the game services and reports level scores to the leaderboard.
/// </summary>
public class GoogleGameServices : MonoBehaviour {

	public string leaderboardId;        // Leaderboard that scores go to, set in the scene

	// Use this for initialization
	void Start () {
		Social.localUser.Authenticate ((bool success) => {
			Debug.Log (success ? "signed in to the game services" : "sign-in failed");
		});
	}

	public void reportScore (int score) {
		Social.ReportScore (score, leaderboardId, (bool success) => {});
	}
}
