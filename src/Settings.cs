/*
 * Drives the language settings screen. Start calls SetFromPlayerPrefs, which maps the stored
 * language index to one of three Select methods. Each Select method writes its index to
 * GameManager.LANGUAGE, saves the preferences, shows only its own panel and refreshes the label
 * texts. SetLanguageVariables needs the Languages object that Awake creates, so it must not run
 * before Awake.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {

    public Text lbltitle;
    public Text lblLanguages; 

    public GameObject panelEnglish;
    public GameObject panelDutch;
    public GameObject panelChinese;

    public Button btnEnglish;
    public Button btnDutch;
    public Button btnChinese;

    public Text lblDutch;
    public Text lblEnglish;
    public Text lblChinese;

    public Button btnReturn;

    // Language Settings
    private Languages lang;                                            // Object that loads the setting variables from an XML file
    private Dictionary<string, string> langVariables;       // The dictionary 

	void Awake() {
        // Initialize Settings File
        lang = new Languages ();
	}

	// Use this for initialization
	void Start () {
        SetFromPlayerPrefs();
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void SelectEnglish() {
        // Index 0 means English here, and SetFromPlayerPrefs maps the same indices back, so the
        // two must stay in step.
        GameManager.LANGUAGE = 0;
        GameManager.SavePreferences ();
        panelEnglish.SetActive(true);
        panelDutch.SetActive(false);
        panelChinese.SetActive(false);
        SetLanguageVariables();
    }

    public void SelectDutch() {
        GameManager.LANGUAGE = 1;
        GameManager.SavePreferences ();
		panelEnglish.SetActive(false);
		panelDutch.SetActive(true);
		panelChinese.SetActive(false);
        SetLanguageVariables();
    }

    public void SelectChinese() {
        GameManager.LANGUAGE = 2;
        GameManager.SavePreferences ();
		panelEnglish.SetActive(false);
		panelDutch.SetActive(false);
		panelChinese.SetActive(true);
        SetLanguageVariables();
    }

    public void SetFromPlayerPrefs() {
        // Any value outside 0 to 2 falls back to English, and SelectEnglish then stores 0. For
        // example, a saved 7 is overwritten with 0 and saved.
        switch (GameManager.LANGUAGE) {
            case 0:
                SelectEnglish();
                break;
            case 1:
                SelectDutch();
                break;
            case 2:
                SelectChinese();
                break;
            default:
                SelectEnglish();
                break;
        }
    }

    public void SetLanguageVariables() {

        // Load setting variables from the language XML
		lang.UpdateLanguageFiles ();
		langVariables = lang.getListXMLCategory("Settings");

        // The dictionary indexer throws KeyNotFoundException if the category lacks any of these
        // keys.
        lbltitle.text = langVariables["settings_title"];
        lblLanguages.text = langVariables["languages"];

        lblEnglish.text = langVariables["language_english"];
        lblDutch.text = langVariables["language_dutch"];
        lblChinese.text = langVariables["language_chinese"];
    }

    public void BackToMainMenu() {
        // Loads the scene at build index 0.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
}
