/*
 * Runs one level. On Start it dresses the wizard sprite for the chosen outfit. It then spawns
 * missiles on a timer until its rocket budget is spent, starting at once or, when a tutorial is
 * present, once startGame is called. A once-per-second check declares a win when no rockets remain
 * to spawn and no objects tagged Missile are left, as long as the castle was not destroyed first.
 * A win sends destroy messages, grants gold, marks the level complete, unlocks rewards at set
 * level numbers, reports the score and shows the end screen after three seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {

	public int totalMissileForLevel;
	/// <summary>
	/// Set from totalMissileForLevel at start and not changed here; spawning and the win check use
	/// AmountOfRockets instead.
	/// </summary>
	public int remainingMissiles;
	public float SpawnRate;
	/// <summary>
	/// Rockets still to spawn; SpawnMissile counts it down to zero, and CheckIfWon reads zero as
	/// all launched.
	/// </summary>
	public int AmountOfRockets;
	public int ShieldAmount;
	public int ShieldTypeAmount;

	public GameObject Camera;
	public GameObject EnemyCastle;
	public GameObject[] Paths;
	public GameObject MissilePrefab;
	public Sprite WizardDestroySprite;
	public Sprite EnemyDestroySprite;
	public GameObject WizardOutfitSprite;
	public GameObject WizardOutfitSpriteDead;

	public bool isTutorialPresent;
	public byte tutorialContinent;
	
	/// <summary>
	/// Once true, CheckIfWon does nothing more, so the win rewards are granted only once per level.
	/// </summary>
	private bool GameWon;
	/// <summary>
	/// Set by onCastleDestroyed; it blocks a win even if every missile is later gone.
	/// </summary>
	private bool gameLost;
	private UIController UIcontroller;
	private GoogleGameServices GoogleServices;

	// Use this for initialization
	void Start () {
		setWizardOutfit (true);
		remainingMissiles = totalMissileForLevel;
		UIcontroller = GameObject.FindGameObjectWithTag ("Scripts").GetComponent<UIController> ();
		GoogleServices = GameObject.Find ("GoogleServiceScript").GetComponent<GoogleGameServices> ();
		// With a tutorial, spawning waits for startGame. Calling startGame as well here would add
		// a second repeating spawner, spawning two missiles per interval.
		if (!isTutorialPresent) {
			InvokeRepeating ("SpawnMissile", 0.0f, SpawnRate);
		}

		// Runs in tutorials too; while AmountOfRockets is still positive the check does nothing.
		InvokeRepeating ("CheckIfWon", 0f, 1f);  //Checks if all missiles are destroyed and player won
	}

	public void startGame() {
		InvokeRepeating ("SpawnMissile", 0.0f, SpawnRate);
	}

	/// <summary>
	/// Swaps in the dead wizard and passes false to setRetryQuitScreen at once, while a win passes
	/// true after a delay.
	/// </summary>
	public void onCastleDestroyed() {
		setWizardOutfit (false);
		GameObject Scripts = GameObject.Find ("Scripts");
		Scripts.GetComponent<UIController> ().setLblHealth (0);

		gameLost = true;

		UIcontroller.setRetryQuitScreen (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SpawnMissile()
	{
		// After the budget is spent the repeating call keeps firing but does nothing. For example,
		// 3 rockets at SpawnRate 2 spawn at 0s, 2s and 4s.
		if (AmountOfRockets > 0) {
			AmountOfRockets -= 1;
			Instantiate(MissilePrefab);
		}
	}

	void CheckIfWon() {
		if (AmountOfRockets <= 0 && GameWon == false) {
			// A missile still in flight defers the win to a later tick.
			if (GameObject.FindGameObjectsWithTag ("Missile").Length.Equals(0) && gameLost == false) {
				//Won level
				GameWon = true;
				EnemyCastle.SendMessage ("DestroyCastleOnWin", EnemyDestroySprite);
				Camera.SendMessage ("gameWon");
				// The delay lets the castle and camera reactions play before the end screen.
				Invoke ("callGameWonScreen", 3);

				//Keep track of level progress
				GameObject Scripts = GameObject.FindGameObjectWithTag ("Scripts");
				GameManager.GOLD += Scripts.GetComponent<Player> ().LevelScore;

				Dictionary<byte,byte> completedlevels = GameManager.COMPLETEDLEVELS;
				completedlevels [Scripts.GetComponent<Player> ().levelNo] = 0x01;
				// Assigning the dictionary back through the property lets its setter run with the
				// updated entry.
				GameManager.COMPLETEDLEVELS = completedlevels;

				// Levels 5, 10 and 15 unlock skill keys 3, 4 and 5; levels 6, 11 and 16 unlock
				// outfit keys 2, 3 and 4. Other levels unlock nothing.
				if (Scripts.GetComponent<Player>().levelNo == 5) {
					Dictionary<byte, byte> unlockedskills = PlayerManager.PLAYERUNLOCKEDSKILLS;
					unlockedskills [0x03] = 0x01;
					PlayerManager.PLAYERUNLOCKEDSKILLS = unlockedskills;
				}
				
				if (Scripts.GetComponent<Player>().levelNo == 10) {
					Dictionary<byte, byte> unlockedskills = PlayerManager.PLAYERUNLOCKEDSKILLS;
					unlockedskills [0x04] = 0x01;
					PlayerManager.PLAYERUNLOCKEDSKILLS = unlockedskills;
				}
				
				if (Scripts.GetComponent<Player>().levelNo == 15) {
					Dictionary<byte, byte> unlockedskills = PlayerManager.PLAYERUNLOCKEDSKILLS;
					unlockedskills [0x05] = 0x01;
					PlayerManager.PLAYERUNLOCKEDSKILLS = unlockedskills;
				}

				if (Scripts.GetComponent<Player>().levelNo == 6) {
					Dictionary<byte, byte> unlockedoutfits = PlayerManager.PLAYERUNLOCKEDOUTFITS;
					unlockedoutfits[0x02] = 0x01;
					PlayerManager.PLAYERUNLOCKEDOUTFITS = unlockedoutfits;
				}

				if (Scripts.GetComponent<Player>().levelNo == 11) {
					Dictionary<byte, byte> unlockedoutfits = PlayerManager.PLAYERUNLOCKEDOUTFITS;
					unlockedoutfits[0x03] = 0x01;
					PlayerManager.PLAYERUNLOCKEDOUTFITS = unlockedoutfits;
				}

				if (Scripts.GetComponent<Player>().levelNo == 16) {
					Dictionary<byte, byte> unlockedoutfits = PlayerManager.PLAYERUNLOCKEDOUTFITS;
					unlockedoutfits[0x04] = 0x01;
					PlayerManager.PLAYERUNLOCKEDOUTFITS = unlockedoutfits;
				}

				//Report score to google
				GoogleServices.SendMessage ("reportScore", GameObject.FindGameObjectWithTag ("Scripts").GetComponent<Player> ().LevelScore);
			}
		}
	}

	/// <summary>
	/// True shows the alive sprite and clears the dead one; false does the reverse. Outfit 0 and
	/// any value outside 0–4 load purple.
	/// </summary>
	private void setWizardOutfit(bool value)
	{
		if (value == false) {
			switch (PlayerManager.PLAYEROUTFIT){
			case 0:
				WizardOutfitSpriteDead.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/dead_wizard_purple");
				break;
			case 1:
				WizardOutfitSpriteDead.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/dead_wizard_black");
				break;
			case 2:
				WizardOutfitSpriteDead.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/dead_wizard_pharaoh");
				break;
			case 3:
				WizardOutfitSpriteDead.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/dead_wizard_eskimo");
				break;
			case 4:
				WizardOutfitSpriteDead.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/dead_wizard_chinese");
				break;
			default:
				WizardOutfitSpriteDead.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/dead_wizard_purple");
				break;
			}
			WizardOutfitSprite.GetComponent<SpriteRenderer> ().sprite = null;
		} else {
			switch (PlayerManager.PLAYEROUTFIT){
			case 0:
				WizardOutfitSprite.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/wizard_castle_purple");
				break;
			case 1:
				WizardOutfitSprite.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/wizard_castle_black");
				break;
			case 2:
				WizardOutfitSprite.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/wizard_castle_pharaoh");
				break;
			case 3:
				WizardOutfitSprite.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/wizard_castle_eskimo");
				break;
			case 4:
				WizardOutfitSprite.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/wizard_castle_chinese");
				break;
			default:
				WizardOutfitSprite.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/wizard_castle_purple");
				break;
			}
			WizardOutfitSpriteDead.GetComponent<SpriteRenderer> ().sprite = null;
		}

		// Both renderers get their sizes on every call, whichever one is visible.
		WizardOutfitSprite.GetComponent<SpriteRenderer> ().size = new Vector2 (3.17f, 5.44f);
		WizardOutfitSpriteDead.GetComponent<SpriteRenderer> ().size = new Vector2 (5.25f, 4.34f);
	}

	/// <summary>
	/// Called through Invoke three seconds after a win.
	/// </summary>
	private void callGameWonScreen()
	{
		UIcontroller.setRetryQuitScreen (true);
	}
}
