using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Level screen: the chosen skill, the castle health and rockets-left labels, and the result
/// panel with retry and quit.
/// </summary>
public class UIController : MonoBehaviour {

	public int activeSkill;             // Skill fired on a tap, 1 to 5, set by the skill buttons

	public Text lblHealth;              // Text object with the castle health
	public Text lblRemainingMissile;    // Text object with the rockets left
	public GameObject retryQuitPanel;   // Result panel with the retry and quit buttons
	public Text lblResult;              // Text object saying whether the level was won or lost

	private Dictionary<string, string> langVariables;

	// Use this for initialization
	void Start () {
		Languages lang = new Languages ();
		lang.UpdateLanguageFiles ();
		langVariables = lang.getListXMLCategory ("Level");

		retryQuitPanel.SetActive (false);
		setLblHealth (PlayerManager.HEALTH);
		setLblRemainingMissile ();
	}

	public void setActiveSkill (int skill) {
		activeSkill = skill;
	}

	public void setLblHealth (int health) {
		lblHealth.text = health.ToString ();
	}

	public void setLblRemainingMissile () {
		lblRemainingMissile.text = GetComponent<LevelManager> ().remainingMissiles.ToString ();
	}

	public void setRetryQuitScreen (bool won) {
		lblResult.text = langVariables [won ? "level_won" : "level_lost"];
		retryQuitPanel.SetActive (true);
	}

	// Reloads this level; level n is scene n + 3
	public void retry () {
		SceneManager.LoadScene (GetComponent<Player> ().levelNo + 3);
	}

	// Back to level select
	public void quit () {
		SceneManager.LoadScene (1);
	}
}
