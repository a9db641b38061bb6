/*
 * These tests drive the menus through scripted button presses and check the saved state and the
 * shown objects against expected strings. Each test seeds gold, completed levels, owned upgrades
 * or preferences, runs presses, then reads the shown state or the log. Tests that call Restart
 * check that the chosen values survive into a fresh menu and are not just held in memory.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void MainMenuRestoresWhatAnEarlierRunSaved()
        {
            // Every saved field is set to a value other than the defaults the other tests expect,
            // so a field that is not restored fails its own assertion.
            GameManager.GOLD = 250;
            Complete(3);
            Own(1);
            PlayerManager.PLAYEROUTFIT = 2;
            GameManager.LANGUAGE = 2;
            // SOUND = 0 is saved here, and after Restart it is expected to show as mute=true on
            // Game Music.
            GameManager.SOUND = 0;
            GameManager.SavePreferences();

            Restart();

            Assert.Equal(250, GameManager.GOLD);
            Assert.Equal(1, GameManager.COMPLETEDLEVELS[3]);
            Assert.Equal(1, PlayerManager.PLAYERUPGRADES[1]);
            Assert.Equal(2, PlayerManager.PLAYEROUTFIT);
            Assert.Equal(2, GameManager.LANGUAGE);
            Assert.Equal("Game Music mute=true", Show("Game Music"));
        }

        [Fact]
        public void SoundButtonMutesTheOneGameMusicAndKeepsTheChoice()
        {
            Run("press btnSound");
            Assert.Equal("Game Music mute=true", Show("Game Music"));

            Run("press btnSettings", "press btnReturn");
            // Only the last "scene" log entry is checked, so any earlier scene loads in the log do
            // not matter; returning from settings must end on scene 0.
            Assert.Contains("scene 0", Log.Split('\n').Last(l => l.StartsWith("scene")));
            // Exactly one Game Music entry may be shown after going back to the main menu.
            Assert.Single(Shown(), l => l.StartsWith("Game Music"));

            Restart();
            Assert.Equal("Game Music mute=true", Show("Game Music"));
            Run("press btnSound");
            Assert.Equal("Game Music mute=false", Show("Game Music"));
        }

        [Fact]
        public void SettingsPickingDutchSavesItAndShowsDutchTexts()
        {
            Run("press btnSettings", "press btnDutch");
            Assert.Equal("lbltitle text=\"Instellingen\"", Show("lbltitle"));
            Assert.Equal("lblChinese text=\"Chinees\"", Show("lblChinese"));
            Assert.Equal("panelDutch", Show("panelDutch"));
            Assert.Equal("panelEnglish inactive", Show("panelEnglish"));

            Restart();
            Run("press btnUpgrades");
            // Dutch must survive Restart and apply on a different screen; the health text is
            // expected to read 100 with no upgrades bought.
            Assert.Equal("lblCastleHealth text=\"Kasteelgezondheid: 100\"", Show("lblCastleHealth"));
        }

        [Fact]
        public void LevelSelectOpensOnlyCompletedLevelsFollowers()
        {
            Run("press btnLevelSelect", "press btnLevel_2");
            // A locked level must load no scene at all, so the whole log is searched.
            Assert.DoesNotContain("scene 5", Log);
            Assert.Equal("btnLevel_2 sprite=Buttons/LevelSelect/button_levelselect_locked", Show("btnLevel_2"));

            Complete(1, 2, 3, 4, 5);
            // The level select is closed and reopened so that its buttons are built again after
            // Complete.
            Run("press btnBack", "press btnLevelSelect");
            Assert.Equal("btnLevel_6 sprite=Buttons/LevelSelect/button_levelselect_6", Show("btnLevel_6"));
            // With levels 1 to 5 completed, level 6 opens while level 11 stays both hidden and
            // locked.
            Assert.Equal("btnLevel_11 inactive sprite=Buttons/LevelSelect/button_levelselect_locked", Show("btnLevel_11"));
            Assert.Contains("background_levelselect_2", Show("levelBackground"));
            Run("press btnLevel_6");
            Assert.Contains("scene 9", Log);
        }

        [Fact]
        public void LevelSelectGroupsAndBackgroundFollowTheirOwnFlags()
        {
            // Only level 10 is completed, yet level 11 opens while level 6 stays hidden, so each
            // group and the background depend on their own flags rather than on the levels before
            // them.
            Complete(10);
            Run("press btnLevelSelect");
            Assert.Equal("btnLevel_11 sprite=Buttons/LevelSelect/button_levelselect_11", Show("btnLevel_11"));
            Assert.StartsWith("btnLevel_6 inactive", Show("btnLevel_6"));
            Assert.Contains("background_levelselect_3", Show("levelBackground"));
        }

        [Fact]
        public void BuyingAnUpgradeTakesGoldAndOpensTheNextOnes()
        {
            // Upgrade 1 costs 100 and upgrade 2 costs 150: 300 − 100 = 200 after the first
            // purchase and 200 − 150 = 50 after the second.
            GameManager.GOLD = 300;
            Run("press btnUpgrades", "press btnUpgrade_1");
            Assert.Equal("lblUpgradeTitle text=\"Strong walls\"", Show("lblUpgradeTitle"));
            Assert.Equal("lblDescription text=\"Your castle's health grows by 10%.\"", Show("lblDescription"));
            Assert.Equal("lblPrice text=\"100\"", Show("lblPrice"));

            Run("press btnBuyUpgrade");
            Assert.Equal("lblGold text=\"200\"", Show("lblGold"));
            // A 10% raise on a base of 100 gives 110.
            Assert.Equal("lblCastleHealth text=\"Castle health: 110\"", Show("lblCastleHealth"));
            Assert.Equal("btnBuyUpgrade sprite=Buttons/button_purchased", Show("btnBuyUpgrade"));
            Assert.Equal("btnUpgrade_2 sprite=Upgrades/upgrade_2", Show("btnUpgrade_2"));

            Run("press btnCancel");
            Assert.Equal("informationPanel inactive", Show("informationPanel"));
            Run("press btnUpgrade_2", "press btnBuyUpgrade");
            Assert.Equal("lblGold text=\"50\"", Show("lblGold"));
            // Buying upgrade 2 is expected to replace the locked outfit button with the usable
            // one.
            Assert.Equal("btnSetOutfit", Show("btnSetOutfit"));
            Assert.Equal("btnLockedOutfit inactive", Show("btnLockedOutfit"));
            Assert.Equal("btnUpgrade_4 sprite=Upgrades/upgrade_4", Show("btnUpgrade_4"));
            // Upgrade 5 must stay unusable even after upgrades 1 and 2 are bought.
            Assert.EndsWith("interactable=false", Show("btnUpgrade_5"));
        }

        [Fact]
        public void NotEnoughGoldShowsARedPriceThatBuysNothing()
        {
            // Gold of 50 is below the price of 100, so the purchase must change neither the gold
            // nor the upgrade count.
            GameManager.GOLD = 50;
            Run("press btnUpgrades", "press btnUpgrade_1", "press btnBuyUpgrade");
            Assert.Equal("lblPrice text=\"100\" color=red", Show("lblPrice"));
            Assert.Equal("lblGold text=\"50\"", Show("lblGold"));
            Assert.Equal(0, PlayerManager.PLAYERUPGRADES[1]);
        }

        [Fact]
        public void UpgradeTreeNeedsTheSkillOfABranch()
        {
            // Upgrades 5 and 6 are owned here, yet 6, 8 and 11 are still expected to be unusable
            // while 5 and 10 show their sprites.
            Own(1, 2, 5, 6);
            Unlock(3);
            Run("press btnUpgrades");
            Assert.Equal("btnUpgrade_5 sprite=Upgrades/upgrade_5", Show("btnUpgrade_5"));
            Assert.Equal("btnUpgrade_10 sprite=Upgrades/upgrade_10", Show("btnUpgrade_10"));
            Assert.EndsWith("interactable=false", Show("btnUpgrade_6"));
            Assert.EndsWith("interactable=false", Show("btnUpgrade_11"));
            Assert.EndsWith("interactable=false", Show("btnUpgrade_8"));
        }

        [Fact]
        public void PickedOutfitChangesTheWizardAndIsKept()
        {
            Own(1, 2);
            // With upgrades 1 and 2 owned and level 1 completed, only outfit 1 is expected to be
            // usable.
            Complete(1);
            Run("press btnUpgrades", "press btnSetOutfit");
            Assert.Equal("btnOutfit_1 sprite=Player Entities/Wizard/wizard_castle_black", Show("btnOutfit_1"));
            Assert.EndsWith("interactable=false", Show("btnOutfit_2"));

            Run("press btnOutfit_1", "press btnOutfitClose");
            Assert.Equal("outFitSelectPanel inactive", Show("outFitSelectPanel"));
            Assert.Contains("sprite=Animations/Wizard Animation Black/wizard_animatie_1_black", Show("wizardAnimation"));

            Restart();
            Run("press btnUpgrades");
            // After Restart the saved outfit must also reach the Animator controller, not only the
            // sprite shown earlier.
            Assert.Equal("Animations/Wizard Animation Black/wizard_controller", UnityEngine.GameObject.Find("wizardAnimation").GetComponent<UnityEngine.Animator>().runtimeAnimatorController.name);
            Run("press btnBack");
            Assert.Equal("scene 0", Log.Split('\n').Last(l => l.StartsWith("scene")));
        }
    }
}
