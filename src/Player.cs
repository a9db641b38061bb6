/*
 * Turns a left click into a skill projectile fired from a spawn point toward the cursor. Update
 * calls getActiveSkill, which accepts the UI's selected skill only when it is unlocked. It then
 * instantiates the prefab rotated toward the click, and spawnSkill gives the projectile its
 * ability type, sprite, animator and optional size upgrade. The ability type set here is the value
 * missile shields compare against.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {

	public byte levelNo;
	public int LevelScore;
	private Vector3 mousePos;

	public GameObject skillPrefab;
	public GameObject skillSpawnPoint;

	void Start () {
		
	}

	void Update () {
		if (Input.GetMouseButtonDown(0) && getActiveSkill() != 0) {
			mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mousePos.z = 0;

			// Clicks at or below world y -3 never fire.
			if (mousePos.y > -3) {
				GameObject skill;
				// The rotation comes from AngleBetweenVector2, in degrees about z, from the spawn
				// point toward the click.
				skill = Instantiate(skillPrefab, skillSpawnPoint.transform.position, Quaternion.Euler(0f, 0f, AngleBetweenVector2(skillSpawnPoint.transform.position, mousePos)));
				spawnSkill(mousePos, skill);
			}
		}
	}

	/// <summary>
	/// Upgrades 3 to 7 belong to skills 1 to 5 in order. An owned upgrade adds half the current
	/// scale, so (1, 1, 1) becomes (1.5, 1.5, 1) and z is untouched. Each check parses the saved
	/// upgrades again, and an id missing from them throws KeyNotFoundException.
	/// </summary>
	public void spawnSkill(Vector3 vector, GameObject skill) {
		byte activeSkill = getActiveSkill();
		skill.GetComponent<SkillController>().abilityType = activeSkill;
		switch (activeSkill) {
			case 1:
				skill.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Animations/Skill Animations/Grass/leaf1");
				skill.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Skill Animations/Grass/leaf1_controller") as RuntimeAnimatorController;

				if (PlayerManager.PLAYERUPGRADES[PlayerManager.UPGRADE3] == 1) {
					skill.gameObject.transform.localScale += new Vector3(skill.transform.localScale.x * 0.5f, skill.transform.localScale.y * 0.5f, 0f);
				}

				break;
			case 2:
				skill.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Animations/Skill Animations/Wind/111");
				skill.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Skill Animations/Wind/111_controller") as RuntimeAnimatorController;

				if (PlayerManager.PLAYERUPGRADES[PlayerManager.UPGRADE4] == 1) {
					skill.gameObject.transform.localScale += new Vector3(skill.transform.localScale.x * 0.5f, skill.transform.localScale.y * 0.5f, 0f);
				}

				break;
			case 3:
				skill.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Animations/Skill Animations/Lightning/li1");
				skill.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Skill Animations/Lightning/li1_controller") as RuntimeAnimatorController;
				
				if (PlayerManager.PLAYERUPGRADES[PlayerManager.UPGRADE5] == 1) {
					skill.gameObject.transform.localScale += new Vector3(skill.transform.localScale.x * 0.5f, skill.transform.localScale.y * 0.5f, 0f);
				}

				break;
			case 4:
				skill.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Animations/Skill Animations/Water/water1");
				skill.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Skill Animations/Water/water1_controller") as RuntimeAnimatorController;
				
				if (PlayerManager.PLAYERUPGRADES[PlayerManager.UPGRADE6] == 1) {
					skill.gameObject.transform.localScale += new Vector3(skill.transform.localScale.x * 0.5f, skill.transform.localScale.y * 0.5f, 0f);
				}

				break;
			case 5:
				skill.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Animations/Skill Animations/Fire/flam1");
				skill.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Skill Animations/Fire/flam1_controller") as RuntimeAnimatorController;
				
				if (PlayerManager.PLAYERUPGRADES[PlayerManager.UPGRADE7] == 1) {
					skill.gameObject.transform.localScale += new Vector3(skill.transform.localScale.x * 0.5f, skill.transform.localScale.y * 0.5f, 0f);
				}

				break;
		}
	}

	/// <summary>
	/// Returns the UI's selected skill 1 to 5 only if its unlocked flag is 1. A locked skill or any
	/// other selection gives 0, which Update treats as no skill. By default skills 1 and 2 are
	/// unlocked.
	/// </summary>
	public byte getActiveSkill() {
		switch (gameObject.GetComponent<UIController>().activeSkill) {
			case 1:
				if (PlayerManager.PLAYERUNLOCKEDSKILLS[1] == 1) {
					return 1;
				}
				break;
			case 2:
				if (PlayerManager.PLAYERUNLOCKEDSKILLS[2] == 1) {
					return 2;
				}
				break;
			case 3:
				if (PlayerManager.PLAYERUNLOCKEDSKILLS[3] == 1) {
					return 3;
				}
				break;
			case 4:
				if (PlayerManager.PLAYERUNLOCKEDSKILLS[4] == 1) {
					return 4;
				}
				break;
			case 5:
				if (PlayerManager.PLAYERUNLOCKEDSKILLS[5] == 1) {
					return 5;
				}
				break;
			default:
				return 0;
		}

		return 0;
	}

	/// <summary>
	/// Vector2.Angle is unsigned (0 to 180), so the sign comes from whether the target lies below
	/// the origin, and negative results are shifted into 0 to 360. Example: from (0,0) to (0,-1)
	/// the angle is 90, signed -90, and returned as 270.
	/// </summary>
	float AngleBetweenVector2(Vector2 vec1, Vector2 vec2)
	{
		float angle = 0;

		Vector2 v1 = vec2  - vec1;
		float sign = (vec2.y < vec1.y)? -1.0f : 1.0f;
		angle = Vector2.Angle(Vector2.right, v1) * sign;

		if (angle < 0)
			angle = 360 + angle;

		return angle;
	}
}
