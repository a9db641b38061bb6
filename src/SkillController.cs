using UnityEngine;

public class SkillController : MonoBehaviour {

	public int abilityType;			// Type of ability of the skill missle
	private float speed = 8.0f;		// The ability skill speed

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		updateMovement ();
	}

	// Update the movement of the skill ball
	public void updateMovement () {
		// Translate works in local space, so the skill moves along its own right.
		transform.Translate(Vector3.right * Time.deltaTime * speed);
	}

	/// <summary>
	/// Any collision, including with a shield, removes the missile.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		// RIP and tearrr
		Destroy (gameObject);
	}
}
