/*
 * Builds the level select screen from the GameManager.COMPLETEDLEVELS flags, where a value of 1 at
 * index k unlocks level k+1. At scene start, Start reads the flags once to pick a background tier,
 * swap in sprites for unlocked buttons and activate groups of five buttons. The public GoTo
 * methods each load one build scene, with level N at build index N+3 and the main screen at index
 * 0. Every level past the first loads only if its flag is 1, so the flags gate both how the screen
 * looks and what can be entered. Apart from inspector references, the class keeps no state between
 * calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/******* Script for Level Select ********/
public class LevelSelect : MonoBehaviour {


    /// <summary>
    /// Must carry a SpriteRenderer, because setLevelBackground sets the sprite directly on the
    /// result of GetComponent.
    /// </summary>
    public GameObject levelBackground;

    public Button btnBack;
    /// <summary>
    /// Buttons 2 to 20 each need an Image component for setLevelButtons, and buttons 6 to 20 are
    /// switched on by showButtons.
    /// </summary>
    public Button btnLevel1;
    public Button btnLevel2;
    public Button btnLevel3;
    public Button btnLevel4;
    public Button btnLevel5;
    public Button btnLevel6;
    public Button btnLevel7;
    public Button btnLevel8;
    public Button btnLevel9;
    public Button btnLevel10;
    public Button btnLevel11;
    public Button btnLevel12;
    public Button btnLevel13;
    public Button btnLevel14;
    public Button btnLevel15;
    public Button btnLevel16;
    public Button btnLevel17;
    public Button btnLevel18;
    public Button btnLevel19;
    public Button btnLevel20;

    
	// Use this for initialization
	void Start () 
    {
   
        // The flags are read only here, so a flag that changes while this scene is open shows up
        // only after the scene is loaded again.
        setLevelBackground();
        setLevelButtons();
        showButtons();
    }
	
	// Update is called once per frame
	void Update ()
    {
        
    }


    /// <summary>
    /// Flag index k controls the sprite of button k+1, loaded from
    /// Buttons/LevelSelect/button_levelselect_(k+1). For example, COMPLETEDLEVELS[3] == 1 gives
    /// btnLevel4 the sprite button_levelselect_4.
    /// </summary>
    public void setLevelButtons() 
    {
        // Index 0 is never read here, so button 1 always keeps the sprite set in the scene.
        if (GameManager.COMPLETEDLEVELS[1] == 1) 
        {
            // Any value other than 1, including 0, leaves the button with its scene sprite.
            // Nothing here ever sets it back.
            btnLevel2.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_2");

        }

        if (GameManager.COMPLETEDLEVELS[2] == 1)
        {
            btnLevel3.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_3");

        }

        if (GameManager.COMPLETEDLEVELS[3] == 1)
        {
            btnLevel4.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_4");

        }

        if (GameManager.COMPLETEDLEVELS[4] == 1)
        {
            btnLevel5.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_5");

        }

        if (GameManager.COMPLETEDLEVELS[5] == 1)
        {
            btnLevel6.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_6");

        }

        if (GameManager.COMPLETEDLEVELS[6] == 1)
        {
            btnLevel7.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_7");

        }

        if (GameManager.COMPLETEDLEVELS[7] == 1)
        {
            btnLevel8.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_8");

        }

        if (GameManager.COMPLETEDLEVELS[8] == 1)
        {
            btnLevel9.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_9");

        }

        if (GameManager.COMPLETEDLEVELS[9] == 1)
        {
            btnLevel10.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_10");

        }

        if (GameManager.COMPLETEDLEVELS[10] == 1)
        {
            btnLevel11.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_11");

        }

        if (GameManager.COMPLETEDLEVELS[11] == 1)
        {
            btnLevel12.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_12");

        }

        if (GameManager.COMPLETEDLEVELS[12] == 1)
        {
            btnLevel13.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_13");

        }

        if (GameManager.COMPLETEDLEVELS[13] == 1)
        {
            btnLevel14.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_14");

        }

        if (GameManager.COMPLETEDLEVELS[14] == 1)
        {
            btnLevel15.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_15");

        }

        if (GameManager.COMPLETEDLEVELS[15] == 1)
        {
            btnLevel16.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_16");

        }

        if (GameManager.COMPLETEDLEVELS[16] == 1)
        {
            btnLevel17.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_17");

        }

        if (GameManager.COMPLETEDLEVELS[17] == 1)
        {
            btnLevel18.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_18");

        }

        if (GameManager.COMPLETEDLEVELS[18] == 1)
        {
            btnLevel19.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_19");

        }

        // This is the highest index read, so COMPLETEDLEVELS must hold at least 20 entries or this
        // line throws IndexOutOfRangeException.
        if (GameManager.COMPLETEDLEVELS[19] == 1)
        {
            btnLevel20.GetComponent<Image>().sprite = Resources.Load<Sprite>("Buttons/LevelSelect/button_levelselect_20");

        }

    }

    /// <summary>
    /// This only activates buttons and never hides them. Flag 5 shows buttons
    /// 6-10, flag 10 shows 11-15 and flag 15 shows 16-20. Each check is independent, so a group
    /// appears whenever its own flag is set, whatever the earlier flags hold.
    /// </summary>
    public void showButtons() 
    {
        // Buttons 1 to 5 are never touched here, so whether they are active depends only on the
        // scene.
        if (GameManager.COMPLETEDLEVELS[15] == 1) 
        {
            btnLevel16.gameObject.SetActive(true);
            btnLevel17.gameObject.SetActive(true);
            btnLevel18.gameObject.SetActive(true);
            btnLevel19.gameObject.SetActive(true);
            btnLevel20.gameObject.SetActive(true);
        }

        if (GameManager.COMPLETEDLEVELS[10] == 1)
        {
            btnLevel11.gameObject.SetActive(true);
            btnLevel12.gameObject.SetActive(true);
            btnLevel13.gameObject.SetActive(true);
            btnLevel14.gameObject.SetActive(true);
            btnLevel15.gameObject.SetActive(true);
        }

        if (GameManager.COMPLETEDLEVELS[5] == 1)
        {
            btnLevel6.gameObject.SetActive(true);
            btnLevel7.gameObject.SetActive(true);
            btnLevel8.gameObject.SetActive(true);
            btnLevel9.gameObject.SetActive(true);
            btnLevel10.gameObject.SetActive(true);
        }
    }

    //sets the sprites for the background
    public void setLevelBackground() 
    {

        // backgroundChosen marks that a background was already chosen. Tiers are checked from
        // highest to lowest, so only the furthest tier applies. For example, flags 10 and 5 both
        // set give background_levelselect_3. With none set, the scene's own background stays.
        int backgroundChosen = 0;

        if (GameManager.COMPLETEDLEVELS[15] == 1)
        {
            // Tier 4 applies once flag 15 is set, the same flag that shows buttons 16 to 20 and
            // unlocks level 16.
            levelBackground.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Backgrounds/Level Select Backgrounds/background_levelselect_4");
            backgroundChosen = 1;
        }

        // Without the backgroundChosen check, a lower tier would overwrite a higher one. With
        // flags 15 and 10 both set, this branch is skipped and tier 4 stays.
        if (GameManager.COMPLETEDLEVELS[10] == 1 && backgroundChosen == 0)
        {
            levelBackground.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Backgrounds/Level Select Backgrounds/background_levelselect_3");
            backgroundChosen = 1;
        }

        if (GameManager.COMPLETEDLEVELS[5] == 1 && backgroundChosen == 0)
        {
            // backgroundChosen is not set here because no lower tier follows.
            levelBackground.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Backgrounds/Level Select Backgrounds/background_levelselect_2");
        }

    }


    //Go to main screen
    public void GoToMainScreen() 
    {
        // Build index 0 is the main screen. It is reached without any flag check.
        SceneManager.LoadScene(0);
    }

    // The lines below load the scene of each level
    public void GoToLevel1Screen() 
    {
        // Level 1 has no flag check and always loads build index 4, which sets the rule that level
        // N loads scene N+3.
        SceneManager.LoadScene(4);
    }

    /// <summary>
    /// Level N needs COMPLETEDLEVELS[N-1] == 1. When the flag isn't 1, the call returns without
    /// doing anything and gives no feedback.
    /// </summary>
    public void GoToLevel2Screen()
    {
        if (GameManager.COMPLETEDLEVELS[1] == 1)
        {
            SceneManager.LoadScene(5);
        }
    }

    public void GoToLevel3Screen()
    {
        if (GameManager.COMPLETEDLEVELS[2] == 1)
        {
            SceneManager.LoadScene(6);
        }
    }

    /// <summary>
    /// Level 4 needs flag index 3 and loads build index 7 (4 + 3).
    /// </summary>
    public void GoToLevel4Screen()
    {
        if (GameManager.COMPLETEDLEVELS[3] == 1)
        {
            SceneManager.LoadScene(7);
        }
    }

    public void GoToLevel5Screen()
    {
        if (GameManager.COMPLETEDLEVELS[4] == 1)
        {
            SceneManager.LoadScene(8);
        }
    }

    public void GoToLevel6Screen()
    {
        // Flag 5 is the same flag that shows buttons 6 to 10 and picks background tier 2, so level
        // 6 opens together with its button group.
        if (GameManager.COMPLETEDLEVELS[5] == 1)
        {
            SceneManager.LoadScene(9);
        }
    }

    public void GoToLevel7Screen()
    {
        if (GameManager.COMPLETEDLEVELS[6] == 1)
        {
            SceneManager.LoadScene(10);
        }
    }

    public void GoToLevel8Screen()
    {
        if (GameManager.COMPLETEDLEVELS[7] == 1)
        {
            SceneManager.LoadScene(11);
        }
    }

    public void GoToLevel9Screen()
    {
        if (GameManager.COMPLETEDLEVELS[8] == 1)
        {
            SceneManager.LoadScene(12);
        }
    }

    public void GoToLevel10Screen()
    {
        if (GameManager.COMPLETEDLEVELS[9] == 1)
        {
            SceneManager.LoadScene(13);
        }
    }

    public void GoToLevel11Screen()
    {
        // Flag 10 also shows buttons 11 to 15 and picks background tier 3.
        if (GameManager.COMPLETEDLEVELS[10] == 1)
        {
            SceneManager.LoadScene(14);
        }
    }

    public void GoToLevel12Screen()
    {
        if (GameManager.COMPLETEDLEVELS[11] == 1)
        {
            SceneManager.LoadScene(15);
        }
    }

    public void GoToLevel13Screen()
    {
        if (GameManager.COMPLETEDLEVELS[12] == 1)
        {
            SceneManager.LoadScene(16);
        }
    }

    public void GoToLevel14Screen()
    {
        if (GameManager.COMPLETEDLEVELS[13] == 1)
        {
            SceneManager.LoadScene(17);
        }
    }

    public void GoToLevel15Screen()
    {
        if (GameManager.COMPLETEDLEVELS[14] == 1)
        {
            SceneManager.LoadScene(18);
        }
    }

    public void GoToLevel16Screen()
    {
        // Flag 15 also shows buttons 16 to 20 and picks background tier 4.
        if (GameManager.COMPLETEDLEVELS[15] == 1)
        {
            SceneManager.LoadScene(19);
        }
    }

    public void GoToLevel17Screen()
    {
        if (GameManager.COMPLETEDLEVELS[16] == 1)
        {
            SceneManager.LoadScene(20);
        }
    }

    public void GoToLevel18Screen()
    {
        if (GameManager.COMPLETEDLEVELS[17] == 1)
        {
            SceneManager.LoadScene(21);
        }
    }

    public void GoToLevel19Screen()
    {
        if (GameManager.COMPLETEDLEVELS[18] == 1)
        {
            SceneManager.LoadScene(22);
        }
    }

    /// <summary>
    /// Last level: it needs flag index 19 and loads build index 23, the highest index this class
    /// uses.
    /// </summary>
    public void GoToLevel20Screen()
    {
        if (GameManager.COMPLETEDLEVELS[19] == 1)
        {
            SceneManager.LoadScene(23);
        }
    }


}
