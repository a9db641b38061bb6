using UnityEngine;

public class ShieldColliderScript : MonoBehaviour {
	
	/// <summary>
	/// A "target" tag sends -1; anything else must carry a SkillController, or GetComponent returns
	/// null and reading abilityType throws.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		int result = -1;

		if (coll.gameObject.tag == "target") {
			// we hit an enemy ship, send ability type -1
			gameObject.SendMessageUpwards ("handleShieldCollision", result);
		} else {
			// We collided with a skill, get the skill type from its SkillController component
			result = coll.gameObject.GetComponent<SkillController>().abilityType;
			// Destroy waits until the end of the frame, so the ability type read above is still
			// valid.
			Destroy(coll.gameObject);

			// send the message
			gameObject.SendMessageUpwards ("handleShieldCollision", result);
		}
		
	}
}
