/*
 * Moves one missile along a looping waypoint path and tracks the layered shields that protect it.
 * Start reads the level's layer count and number of shield kinds, finds the layer child objects
 * and paints each layer with a random kind. The missile stays still until SetPathName supplies a
 * path. A skill hit strips only the outermost layer, and only when its ability type equals that
 * layer's kind. Any other collision, or losing the last layer, spawns an explosion, lowers the
 * level's missile count and destroys the missile.
 */
using UnityEngine;

public class MoveOnPath : MonoBehaviour {

	public EditorPathScript PathToFollow;
	public int CurrentWayPointIndex;
	public float Speed;
	public float RotationSpeed;
	public float ReachDistance;
	public string PathName;
	public GameObject ExplosionAnimation;

	/// <summary>
	/// Layers are indexed from the innermost outward, so the outermost remaining layer sits at
	/// index shieldsRemaining - 1. shieldType holds each layer's kind at the same index. Both
	/// arrays hold three entries, so shieldAmount must stay within 0 to 3.
	/// </summary>
	GameObject[] shieldLayers = new GameObject[3];
	int[] shieldType = new int[3];
	private bool missileEnabled;
	private int shieldAmount;
	private int shieldTypeAmount;
	private int shieldsRemaining;
	private Vector3 lastPosition, currentPosition;

	/// <summary>
	/// Order matters: initShieldReferences sets shieldsRemaining and fills shieldLayers, and
	/// initShields then reads them.
	/// </summary>
	void Start() {
		LevelManager levelManager = GameObject.FindGameObjectWithTag("Scripts").GetComponent<LevelManager>();
		shieldAmount = levelManager.ShieldAmount;
		shieldTypeAmount = levelManager.ShieldTypeAmount;

		initShieldReferences();
		initShields();
	}

	/// <summary>
	/// One layer uses the middle piece, two use middle then top, and three use bottom, middle and
	/// top. Any other count leaves the array empty.
	/// </summary>
	public void initShieldReferences() {
		shieldsRemaining = shieldAmount;

		if (shieldAmount == 1) {
			shieldLayers[0] = transform.Find("missle_shieldpiece_middle").gameObject;
		}

		if (shieldAmount == 2) {
			shieldLayers[0] = transform.Find("missle_shieldpiece_middle").gameObject;
			shieldLayers[1] = transform.Find("missle_shieldpiece_top").gameObject;
		}

		if (shieldAmount == 3) {
			shieldLayers[0] = transform.Find("missle_shieldpiece_bottom").gameObject;
			shieldLayers[1] = transform.Find("missle_shieldpiece_middle").gameObject;
			shieldLayers[2] = transform.Find("missle_shieldpiece_top").gameObject;
		}
	}

	public void initShields() {
		for (int i = 0; i < shieldAmount; i++) {
			// The int overload of Random.Range excludes its upper bound, so with shieldTypeAmount
			// 3 each layer gets 1, 2 or 3. Kind 0, the plain sprite, is never drawn here and marks
			// a stripped layer.
			shieldType[i] = UnityEngine.Random.Range(1, shieldTypeAmount + 1);

			if (shieldAmount == 1) {
				setMiddleShield(shieldLayers[i], shieldType[i]);
			}

			if (shieldAmount == 2) {
				if (i == 0) {
					setMiddleShield(shieldLayers[i], shieldType[i]);
				}
				else {
					setTopShield(shieldLayers[i], shieldType[i]);
				}
			}

			if (shieldAmount == 3) {
				if (i == 0) {
					setBottomShield(shieldLayers[i], shieldType[i]);
				}
				else if (i == 1) {
					setMiddleShield(shieldLayers[i], shieldType[i]);
				}
				else {
					setTopShield(shieldLayers[i], shieldType[i]);
				}
			}
		}
	}

	/// <summary>
	/// Kinds 1 to 5 follow the same order as the skill ability types Player assigns (grass, wind,
	/// lightning, water, fire), which is what lets a hit match a layer. A kind outside 0 to 5
	/// leaves the sprite unchanged.
	/// </summary>
	public void setTopShield(GameObject shield, int shieldTypeNumber) {
		switch (shieldTypeNumber) {
			case 0:
				shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Top_Basic");
				break;
			case 1:
				shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Top_Grass");
				break;
			case 2:
				shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Top_Wind");
				break;
			case 3:
				shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Top_Lightning");
				break;
			case 4:
				shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Top_Water");
				break;
			case 5:
				shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Top_Fire");
				break;
		}
	}

	public void setMiddleShield(GameObject shield, int shieldTypeNumber) {
		switch (shieldTypeNumber) {
			case 0:
				shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Middle_Basic");
				break;
			case 1:
				shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Middle_Grass");
				break;
			case 2:
				shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Middle_Wind");
				break;
			case 3:
				shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Middle_Lightning");
				break;
			case 4:
				shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Middle_Water");
				break;
			case 5:
				shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Middle_Fire");
				break;
		}
	}

	public void setBottomShield(GameObject shield, int shieldTypeNumber) {
		switch (shieldTypeNumber) {
		case 0:
			shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Bottom_Basic");
			break;
		case 1:
			shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Bottom_Grass");
			break;
		case 2:
			shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Bottom_Wind");
			break;
		case 3:
			shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Bottom_Lightning");
			break;
		case 4:
			shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Bottom_Water");
			break;
		case 5:
			shield.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player Entities/Missile/Missile_Bottom_Fire");
			break;
		}
	}

	/// <summary>
	/// shieldsRemaining picks the one index that is compared, so layers fall outermost first.
	/// Example with kinds bottom 2, middle 5, top 1: ability 5 first does nothing; ability 1 strips
	/// the top (3 to 2); then 5 strips the middle and 2 the bottom, reaching 0 and exploding. With
	/// zero layers, any skill hit explodes at once.
	/// </summary>
	public void handleShieldCollision(int abilityType) {
		bool shieldRemoved = false;

		if (shieldAmount == 1 && shieldType[0] == abilityType) {
			shieldRemoved = true;
		}

		if (shieldAmount == 2) {
			if (shieldType[1] == abilityType && shieldsRemaining == 2) {
				// Repainting with kind 0 shows the layer as stripped. Its kind stays in
				// shieldType, but it is no longer compared because shieldsRemaining has moved past
				// it.
				setTopShield(shieldLayers[1], 0);
				shieldRemoved = true;
			}

			if (shieldType[0] == abilityType && shieldsRemaining == 1 && !shieldRemoved) {
				setMiddleShield(shieldLayers[0], 0);
				shieldRemoved = true;
			}
		}

		if (shieldAmount == 3) {
			if (shieldType[2] == abilityType && shieldsRemaining == 3) {
				setTopShield(shieldLayers[2], 0);
				shieldRemoved = true;
			}

			if (shieldType[1] == abilityType && shieldsRemaining == 2 && !shieldRemoved) {
				setMiddleShield(shieldLayers[1], 0);
				shieldRemoved = true;
			}

			if (shieldType[0] == abilityType && shieldsRemaining == 1 && !shieldRemoved) {
				setBottomShield(shieldLayers[0], 0);
				shieldRemoved = true;
			}
		}

		if (shieldRemoved) {
			shieldsRemaining--;
		}

		if (shieldsRemaining == 0) {
			SpawnExplosionAnimation(transform.position);
		}
	}

	/// <summary>
	/// Runs for every lost missile, whether it was shot down or collided with something. The
	/// level's remaining count and its label are updated before the object is destroyed.
	/// </summary>
	public void SpawnExplosionAnimation(Vector3 position) {
		GameObject scriptHolder = GameObject.Find("Scripts");
		scriptHolder.GetComponent<LevelManager>().remainingMissiles--;
		scriptHolder.GetComponent<UIController>().setLblRemainingMissile();

		Instantiate(ExplosionAnimation, position, Quaternion.identity);
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Must be called before the missile moves, because it resolves the path object by name and
	/// sets missileEnabled, which Update checks.
	/// </summary>
	public void SetPathName(string s) {
		PathToFollow = GameObject.Find(s).GetComponent<EditorPathScript>();
		lastPosition = transform.position;
		PathName = s;
		this.missileEnabled = true;
	}

	void Update () {
		if (missileEnabled) {
			// Distance is measured before the move, so a waypoint counts as reached on a frame
			// that starts within ReachDistance.
			float distance = Vector3.Distance(PathToFollow.path_objs[CurrentWayPointIndex].position, transform.position);
			transform.position = Vector3.MoveTowards(transform.position, PathToFollow.path_objs[CurrentWayPointIndex].position, Time.deltaTime * Speed);

			Vector3 differenceVector = PathToFollow.path_objs[CurrentWayPointIndex].position - transform.position;
			// Atan2 gives the heading in degrees about z, with 0 pointing along +x. Slerp then
			// turns only the fraction Time.deltaTime * RotationSpeed of the way each frame.
			float angle = Mathf.Atan2(differenceVector.y, differenceVector.x) * Mathf.Rad2Deg;
			Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);

			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * RotationSpeed);

			if (distance <= ReachDistance) {
				CurrentWayPointIndex++;
			}

			// Wrapping to 0 turns the path into a loop.
			if (CurrentWayPointIndex >= PathToFollow.path_objs.Count) {
				CurrentWayPointIndex = 0;
			}
		}

	}

	void OnCollisionEnter2D(Collision2D coll) {
		// Unity gives instantiated prefabs a "(Clone)" suffix, so this matches spawned skill
		// objects. Anything else that touches the missile destroys it regardless of shields.
		if (coll.gameObject.name.Equals("Skill_Entity(Clone)")) {
			handleShieldCollision(coll.gameObject.GetComponent<SkillController>().abilityType);
		}
		else {
			SpawnExplosionAnimation(transform.position);
		}
	}
}
