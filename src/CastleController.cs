using UnityEngine;

/// <summary>
/// On the wizard's castle, rockets take their damage off its health; on the enemy castle it
/// shows the destroyed castle when the level is won.
/// </summary>
public class CastleController : MonoBehaviour {

	public int damage;                  // Health that one rocket takes, set in the scene
	private int health;

	// Use this for initialization
	void Start () {
		health = PlayerManager.HEALTH;
	}

	void OnCollisionEnter2D (Collision2D coll) {
		// Once the health is gone, later rockets change nothing
		if (coll.gameObject.tag == "Missile" && health > 0) {
			health -= damage;
			GameObject Scripts = GameObject.FindGameObjectWithTag ("Scripts");

			if (health <= 0) {
				health = 0;
				Scripts.GetComponent<LevelManager> ().onCastleDestroyed ();
			} else {
				Scripts.GetComponent<UIController> ().setLblHealth (health);
			}
		}
	}

	public void DestroyCastleOnWin (Sprite destroyedCastle) {
		GetComponent<SpriteRenderer> ().sprite = destroyedCastle;
	}
}
