using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Shop screen: unlocks upgrade buttons by prerequisite, shows upgrade details, charges gold, and
/// swaps the wizard outfit shown on screen.
/// </summary>
public class PlayerUpgrades : MonoBehaviour {
	public GameObject wizardAnimation;

	public Text lblGold;                // Text object with the amount of gold
	public Text lblCastleHealth;        // Text object with the health of the castle
	public Text lblSetOutfit;           // Text object with button name of setting the outfit
	public Button btnSetOutfit;         // Button object with the button to open the outfit settings panel
	public Button btnLockedOutfit;      // Button object with the locked outfit button

	// UPGRADE BUTTONS
	public Button btnUpgrade1;          // Button object with the first upgrade to buy
	public Button btnUpgrade2;          // Button object with the second upgrade to buy
	public Button btnUpgrade3;          // Button object with the third upgrade to buy
	public Button btnUpgrade4;          // Button object with the fourth upgrade to buy
	public Button btnUpgrade5;          // Button object with the fifth upgrade to buy
	public Button btnUpgrade6;          // Button object with the sixth upgrade to buy
	public Button btnUpgrade7;          // Button object with the seventh upgrade to buy
	public Button btnUpgrade8;          // Button object with the eighth upgrade to buy
	public Button btnUpgrade9;          // Button object with the ninth upgrade to buy
	public Button btnUpgrade10;         // Button object with the tenth upgrade to buy
	public Button btnUpgrade11;         // Button object with the eleventh upgrade to buy
	public Button btnUpgrade12;         // Button object with the twelfth upgrade to buy

	// INFORMATION PANEL ELEMENTS  // Collection of GameObjects that display information about the upgrading system
	public GameObject informationPanel; // Information panel of upgrades
	public Image upgradeIcon;           // Image representing the upgrade icon
	public Text lblBuy;                 // Text displaying the cost of the upgrade
	public Text lblUpgradeTitle;        // Text displaying the upgrade title
	public Text lblDescription;         // Text displaying the upgrade description
	public Button btnBuyUpgrade;        // Button for buying the upgrade
	public Button btnCancel;            // Button for closing the information panel             

	// OUTFIT PANEL ELEMENTS
	public GameObject outFitSelectPanel;// Panel for selecting the outfit
	public Text lblSelectOutfitTitle;   // Title Text of the panel
	public Button btnOutfitClose;       // Outfit panel close button

	// OUTFIT BUTTONS
	public Button btnOutfit0;           // Button for changing your outfit (Purple wizard)
	public Button btnOutfit1;           // Button for changing your outfit (Black wizard)
	public Button btnOutfit2;           // Button for changing your outfit (Pharaoh wizard)
	public Button btnOutfit3;           // Button for changing your outfit (Eskimo wizard)
	public Button btnOutfit4;           // Button for changing your outfit (Chinese wizard)

	//- CONTROL VARIABLES - // 
	private Dictionary<byte, byte> playerUpgrades;                      // Player upgrades dictionary loaded from playerpreferences

    // Language Settings
    private Languages lang;                                            // Object that loads the setting variables from an XML file
    private Dictionary<string, string> langVariables;       // The dictionary 
	
	/// <summary>
	/// The Languages object is created in Awake so it exists before Start calls
	/// SetLanguageVariables.
	/// </summary>
	void Awake() {
		// Initialize Settings File
        lang = new Languages ();
	}

	// Use this for initialization
	void Start () {
		// Load the player upgrades
		playerUpgrades = PlayerManager.PLAYERUPGRADES;

		// Update Language Variables
        closeInformationPanel ();
		// Both panels start hidden; the information panel only opens from an upgrade button click.
		closeSelectOutfitPanel ();
		// Must run before anything else that reads langVariables, because buyUpgrade and
		// showInformationPanel index it without loading it.
		SetLanguageVariables ();
		// Buttons are only switched on here, never off, so the scene must start with every upgrade
		// button after the first set non-interactable.
		setButtonsActive ();

		enableUnlockedOutfits ();
		// Shows the saved outfit on entry; selectOutfit only changes it on a click.
		initOutfitAnimator ();
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void GoToMainScreen(){
		SceneManager.LoadScene (0);
    }

    /// <summary>
    /// Unlock tree: upgrade 1 opens 2; upgrade 2 opens 3 and 4, plus 5, 6 and 7 when skills 3, 4
    /// and 5 are unlocked; 3 opens 8, 4 opens 9; 5, 6 and 7 open 10, 11 and 12 when the same skill
    /// is also unlocked. ContainsKey guards keep a missing key from throwing.
    /// </summary>
    public void setButtonsActive() {

		if (playerUpgrades.ContainsKey(PlayerManager.UPGRADE1) && playerUpgrades [PlayerManager.UPGRADE1] == 1) {
			btnUpgrade2.interactable = true;
		}

		// Buying upgrade 2 also swaps the locked outfit button for the working one.
		if (playerUpgrades.ContainsKey(PlayerManager.UPGRADE2) && playerUpgrades [PlayerManager.UPGRADE2] == 1) {
			// Enable the outfit settings
			btnSetOutfit.gameObject.SetActive(true);
			btnLockedOutfit.gameObject.SetActive (false);

			btnUpgrade3.interactable = true;
			btnUpgrade4.interactable = true;

			if (PlayerManager.PLAYERUNLOCKEDSKILLS[3] == 1) {
				btnUpgrade5.interactable = true;
			}

			if (PlayerManager.PLAYERUNLOCKEDSKILLS[4] == 1) {
				btnUpgrade6.interactable = true;
			}

			if (PlayerManager.PLAYERUNLOCKEDSKILLS[5] == 1) {
				btnUpgrade7.interactable = true;
			}

		}

		if (playerUpgrades.ContainsKey(PlayerManager.UPGRADE3) && playerUpgrades [PlayerManager.UPGRADE3] == 1) {
			btnUpgrade8.interactable = true;
		}

		if (playerUpgrades.ContainsKey(PlayerManager.UPGRADE4) && playerUpgrades [PlayerManager.UPGRADE4] == 1) {
			btnUpgrade9.interactable = true;
		}

		if (playerUpgrades.ContainsKey(PlayerManager.UPGRADE5) && playerUpgrades [PlayerManager.UPGRADE5] == 1 &&
			PlayerManager.PLAYERUNLOCKEDSKILLS[3] == 1) {
			btnUpgrade10.interactable = true;
		}

		if (playerUpgrades.ContainsKey(PlayerManager.UPGRADE6) && playerUpgrades[PlayerManager.UPGRADE6] == 1 &&
			PlayerManager.PLAYERUNLOCKEDSKILLS[4] == 1) {
			btnUpgrade11.interactable = true;
		}

		if (playerUpgrades.ContainsKey(PlayerManager.UPGRADE7) && playerUpgrades[PlayerManager.UPGRADE7] == 1 &&
			PlayerManager.PLAYERUNLOCKEDSKILLS[5] == 1) {
			btnUpgrade12.interactable = true;
		}
	}

	/// <summary>
	/// Upgrade buttons must be named "&lt;prefix&gt;_&lt;id&gt;" with a byte id; a name without an
	/// underscore or a non-numeric id throws here.
	/// </summary>
	public void showInformationPanel () {

		// Obtain ID of upgrade button
		byte btnNumber = Convert.ToByte (EventSystem.current.currentSelectedGameObject.name.Split('_')[1]);

        // Set the upgrade icon
        upgradeIcon.sprite = EventSystem.current.currentSelectedGameObject.GetComponent<Image>().sprite;

		// Fill upgrade information
        lblUpgradeTitle.text = langVariables ["upgrades_title_" + btnNumber];
		// Needs "upgrades_title_<id>" and "upgrades_description_<id>" in the Upgrades language
		// category; a missing key throws KeyNotFoundException.
		lblDescription.text = langVariables["upgrades_description_" + btnNumber];

		// If upgrade is not bought yet, show the buy button
		if (playerUpgrades[btnNumber] == 0) {

			// Set the button texture 
			btnBuyUpgrade.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/button_buy");

			// Set the button text 
			lblBuy.text = langVariables["upgrades_buy"];
			// Unlike setButtonsActive, this index has no ContainsKey guard, so every button id
			// must exist in playerUpgrades.
			btnBuyUpgrade.GetComponentInChildren<Text>().text = GameManager.upgradeCost[btnNumber].ToString();

			// If we don't have enough gold, show the buy button in RED
			if (GameManager.upgradeCost [btnNumber] > GameManager.GOLD) {
				btnBuyUpgrade.GetComponentInChildren<Text>().color = Color.red;
				// With not enough gold, the listeners are cleared and none are added, so clicking
				// the red price does nothing.
				btnBuyUpgrade.onClick.RemoveAllListeners();
			} else {
				// Make sure the text is in white color
				btnBuyUpgrade.GetComponentInChildren<Text>().color = Color.white;
				btnBuyUpgrade.onClick.RemoveAllListeners();
				// Clearing first keeps listeners from an earlier opened upgrade from stacking and
				// buying the wrong one.
				btnBuyUpgrade.onClick.AddListener(() => selectUpgrade(btnNumber));
			}

		} else {
			// Set the button texture
			btnBuyUpgrade.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/button_purchased");

			// Add click listener to close the informationPanel
			btnBuyUpgrade.onClick.RemoveAllListeners();
			// For an owned upgrade the button only closes the panel, so it can never buy the same
			// upgrade twice.
			btnBuyUpgrade.onClick.AddListener(() => closeInformationPanel());

			// Set the button text 
			btnBuyUpgrade.GetComponentInChildren<Text>().text = "";
			lblBuy.text = "";
		}

		informationPanel.SetActive (true);
	
	}

	public void selectUpgrade (byte btnNumber) {

		// Checked again because the listener might have been added before the upgrade became
		// owned.
		if (playerUpgrades [btnNumber] == 0) {
			// Buy the upgrade
			buyUpgrade (btnNumber);

			// Set the button texture
			btnBuyUpgrade.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/button_purchased");

			// Add click listener to close the informationPanel
			btnBuyUpgrade.onClick.RemoveAllListeners();
			btnBuyUpgrade.onClick.AddListener(() => closeInformationPanel());

			// Set the button text 
			btnBuyUpgrade.GetComponentInChildren<Text>().text = "";
			lblBuy.text = "";
		}
	}

	/// <summary>
	/// Does not check gold on its own; the caller must make sure the cost is affordable, or GOLD
	/// goes below the price.
	/// </summary>
	public void buyUpgrade (byte upgradeNumber) {

		// Set the global player pref
		playerUpgrades [upgradeNumber] = 1;

		// Set the upgrade reward
		setUpgradeReward (upgradeNumber);

		// Make sure we adjust the gold of the player:
		GameManager.GOLD -= GameManager.upgradeCost [upgradeNumber];

		// Update the Gold Label
		lblGold.text = GameManager.GOLD.ToString();

		// Update castle health
		lblCastleHealth.text = langVariables ["upgrades_health"] + ": " + PlayerManager.HEALTH;

		// Set button active events
		setButtonsActive();

		// Save array to playerpreferences
		PlayerManager.PLAYERUPGRADES = playerUpgrades;

	}

	/// <summary>
	/// Only upgrades 1 and 2 have an immediate effect here; every other id is just recorded as
	/// owned.
	/// </summary>
	public void setUpgradeReward (byte upgradeNumber) {
		switch (upgradeNumber) {
		case PlayerManager.UPGRADE1:
			// Adds 10% rounded to the nearest even on ties, e.g. 100 becomes 110 and 105 becomes
			// 116 (115.5 rounds to even 116).
			PlayerManager.HEALTH = Convert.ToInt32 (PlayerManager.HEALTH + (PlayerManager.HEALTH * 0.1));
			break;
		case PlayerManager.UPGRADE2:
			enableUnlockedOutfits ();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Outfit 0 needs no check; outfits 1 to 4 unlock after completing levels 1, 5, 10 and 15.
	/// </summary>
	public void enableUnlockedOutfits () {
		// Initialize the outfits array, purple is unlocked by default
		if (GameManager.COMPLETEDLEVELS [1] == 1) {
			btnOutfit1.interactable = true;
			btnOutfit1.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/wizard_castle_black");
		}

		if (GameManager.COMPLETEDLEVELS [5] == 1) {
			btnOutfit2.interactable = true;
			btnOutfit2.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/wizard_castle_pharaoh");
		}

		if (GameManager.COMPLETEDLEVELS [10] == 1) {
			btnOutfit3.interactable = true;
			btnOutfit3.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/wizard_castle_eskimo");
		}

        if (GameManager.COMPLETEDLEVELS [15] == 1) {
			btnOutfit4.interactable = true;
			btnOutfit4.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Player Entities/Wizard/wizard_castle_chinese");
		}
	}

	/// <summary>
	/// Outfit buttons follow the same "&lt;prefix&gt;_&lt;id&gt;" naming rule as upgrade buttons,
	/// and the id picks the switch case below.
	/// </summary>
	public void selectOutfit () {

		// Obtain ID of upgrade button
		byte outfit = Convert.ToByte(EventSystem.current.currentSelectedGameObject.name.Split('_')[1]);
		PlayerManager.PLAYEROUTFIT = outfit;

		// Set player sprite images
		switch (PlayerManager.PLAYEROUTFIT) {
		case 0:
			// change wizard animation
			wizardAnimation.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Animations/Wizard Animation Purple/wizard_animatie_1");
			wizardAnimation.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Wizard Animation Purple/wizard_controller") as RuntimeAnimatorController;
			break;
		case 1:
			// Black is the only outfit whose first frame has a "_black" suffix; the Pharaoh,
			// Eskimo and Chinese folders use "wizard_animatie_controller" instead of
			// "wizard_controller".
			wizardAnimation.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Animations/Wizard Animation Black/wizard_animatie_1_black");
			wizardAnimation.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Wizard Animation Black/wizard_controller") as RuntimeAnimatorController;
			break;
		case 2:
			wizardAnimation.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Animations/Wizard Animation Pharaoh/wizard_animatie_1");
			wizardAnimation.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Wizard Animation Pharaoh/wizard_animatie_controller") as RuntimeAnimatorController;
			break; 
		case 3:
			wizardAnimation.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Animations/Wizard Animation Eskimo/wizard_animatie_1");
			wizardAnimation.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Wizard Animation Eskimo/wizard_animatie_controller") as RuntimeAnimatorController;
			break;
		case 4: 
			wizardAnimation.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Animations/Wizard Animation Chinese/wizard_animatie_1");
			wizardAnimation.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Wizard Animation Chinese/wizard_animatie_controller") as RuntimeAnimatorController;
			break;
		// Any id outside 0 to 4 falls back to the purple wizard.
		default:
			wizardAnimation.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Animations/Wizard Animation Purple/wizard_animatie_1");
			wizardAnimation.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Wizard Animation Purple/wizard_controller") as RuntimeAnimatorController;
			break;
		}

	}

	/// <summary>
	/// Same mapping as selectOutfit, but driven by the saved PLAYEROUTFIT with no button click.
	/// </summary>
	public void initOutfitAnimator () {

		// Set player sprite images
		switch (PlayerManager.PLAYEROUTFIT) {
		case 0:
			// change wizard animation
			wizardAnimation.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Animations/Wizard Animation Purple/wizard_animatie_1");
			wizardAnimation.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Wizard Animation Purple/wizard_controller") as RuntimeAnimatorController;
			break;
		case 1:
			wizardAnimation.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Animations/Wizard Animation Black/wizard_animatie_1_black");
			wizardAnimation.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Wizard Animation Black/wizard_controller") as RuntimeAnimatorController;
			break;
		case 2:
			wizardAnimation.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Animations/Wizard Animation Pharaoh/wizard_animatie_1");
			wizardAnimation.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Wizard Animation Pharaoh/wizard_animatie_controller") as RuntimeAnimatorController;
			break; 
		case 3:
			wizardAnimation.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Animations/Wizard Animation Eskimo/wizard_animatie_1");
			wizardAnimation.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Wizard Animation Eskimo/wizard_animatie_controller") as RuntimeAnimatorController;
			break;
		case 4: 
			wizardAnimation.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Animations/Wizard Animation Chinese/wizard_animatie_1");
			wizardAnimation.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Wizard Animation Chinese/wizard_animatie_controller") as RuntimeAnimatorController;
			break;
		default:
			wizardAnimation.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Animations/Wizard Animation Purple/wizard_animatie_1");
			wizardAnimation.GetComponent<Animator>().runtimeAnimatorController = Resources.Load ("Animations/Wizard Animation Purple/wizard_controller") as RuntimeAnimatorController;
			break;
		}
	}

	public void closeInformationPanel () {
		informationPanel.SetActive (false);
	}

	public void openSelectOutfitPanel () {
		outFitSelectPanel.SetActive (true);
	}

	public void closeSelectOutfitPanel () {
		outFitSelectPanel.SetActive (false);
	}

    /// <summary>
    /// Reloads the language files first so the texts follow the language picked in Settings.
    /// </summary>
    public void SetLanguageVariables() {

        // Load setting variables from the language XML
		lang.UpdateLanguageFiles ();
        langVariables = lang.getListXMLCategory("Upgrades");

        // Set values of upgrade text
        lblBuy.text = langVariables ["upgrades_buy"];
		lblGold.text = GameManager.GOLD.ToString();

        lblCastleHealth.text = langVariables ["upgrades_health"] + ": " + PlayerManager.HEALTH;

		lblSetOutfit.text = langVariables ["upgrades_set_outfit"];

		// Set values on the outfit panel
		lblSelectOutfitTitle.text = langVariables ["upgrades_set_outfit"];
		btnOutfitClose.GetComponentInChildren<Text> ().text = langVariables ["upgrades_close"];
    }
}
