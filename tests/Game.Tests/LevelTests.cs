/*
 * Plays levels of the game through host commands and checks the result in the live scene, in the
 * `show` lines, in the log and in the GameManager and PlayerManager values. Enter marks the
 * earlier levels completed and opens a level from level select. Rockets, Skill and ShieldType read
 * the scene, and FireAt aims a skill at where a rocket will be. Every test starts from the fresh
 * run that GameTest sets up, with the random seeded to 7, so the paths and shield types the tests
 * meet follow from that seed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelTests : GameTest
    {
        /// <summary>
        /// ShieldType returns an index into this array, so 0 means Basic, which is what the
        /// matching-skill test expects a stripped top piece to become.
        /// </summary>
        static readonly string[] types = { "Basic", "Grass", "Wind", "Lightning", "Water", "Fire" };

        // Opens level n from level select, the levels before it completed.
        static void Enter(int n)
        {
            // Range(1, n - 1) yields levels 1 to n - 1, so Enter(1) completes nothing and Enter(8)
            // completes levels 1 to 7.
            Complete(Enumerable.Range(1, n - 1).Select(l => (byte)l).ToArray());
            Run("press btnLevelSelect", "press btnLevel_" + n);
        }

        static GameObject[] Rockets() => GameObject.FindGameObjectsWithTag("Missile");
        static GameObject Skill() => GameObject.Find("Skill_Entity(Clone)");

        /// <summary>
        /// Finds the first entry t where "_" + t ends the sprite name of the child
        /// missle_shieldpiece_&lt;piece&gt;, and gives -1 if none does. It throws a
        /// NullReferenceException if that child is missing.
        /// </summary>
        static int ShieldType(GameObject rocket, string piece) =>
            System.Array.FindIndex(types, t => rocket.transform.Find("missle_shieldpiece_" + piece).GetComponent<SpriteRenderer>().sprite.name.EndsWith("_" + t));

        // Fires the skill at the point where it meets the rocket, which flies on to its waypoint.
        static void FireAt(GameObject rocket, int skill)
        {
            var move = rocket.GetComponent<MoveOnPath>();
            Vector3 spawn = GameObject.Find("skillSpawnPoint").transform.position, at = rocket.transform.position;
            Vector3 waypoint = move.PathToFollow.path_objs[move.CurrentWayPointIndex].position;
            // velocity is the direction to the current waypoint scaled to move.Speed, so the
            // estimate assumes the rocket keeps that straight course.
            Vector3 velocity = (waypoint - at) * (move.Speed / Vector3.Distance(waypoint, at)), hit = at;
            // Starting from the rocket's own position, each pass moves hit to where the rocket
            // would be after Distance(hit, spawn) / 8 at that velocity. Ten passes let hit settle
            // near a point that satisfies the same formula.
            for (int i = 0; i < 10; i++)
                hit = at + velocity * (Vector3.Distance(hit, spawn) / 8f);
            // Chooses the skill button, then taps with a down and an up at the same point.
            Run("press btnSkill_" + skill, $"down {hit.x} {hit.y}", $"up {hit.x} {hit.y}");
        }

        [Fact]
        public void EnteringALevelShowsTheSavedOutfitHealthAndRockets()
        {
            // Set before Enter, so the outfit sprite and health label checked below come from
            // these saved values.
            PlayerManager.PLAYEROUTFIT = 3;
            PlayerManager.HEALTH = 110;
            Enter(1);
            Assert.Contains("sprite=Player Entities/Wizard/wizard_castle_eskimo", Show("WizardOutfitSprite"));
            Assert.Equal("lblHealth text=\"110\"", Show("lblHealth"));
            Assert.Equal("lblRemainingMissile text=\"3\"", Show("lblRemainingMissile"));
        }

        [Fact]
        public void TutorialLevelSendsNoRocketUntilItsPanelCloses()
        {
            Enter(1);
            // Five seconds with the tutorial panel open bring no rocket. Closing the panel
            // deactivates it, and a rocket is present at once with no wait.
            Run("wait 5");
            Assert.Empty(Rockets());
            Run("press btnCloseTutorial");
            Assert.Equal("tutorialPanel inactive", Show("tutorialPanel"));
            Assert.Single(Rockets());
        }

        [Fact]
        public void RocketsComeEverySpawnRateOnRandomPathsFacingTheirWaypoints()
        {
            Enter(2);
            Assert.Single(Rockets());
            // Timeline: one rocket on entry, still one at 2.9 s, four by 9.1 s, and still four at
            // 12.1 s.
            Run("wait 2.9");
            Assert.Single(Rockets());
            Run("wait 6.2");
            Assert.Equal(4, Rockets().Length);
            Run("wait 3");
            Assert.Equal(4, Rockets().Length);
            // Rockets on more than one path depend on the random seeded to 7.
            Assert.True(Rockets().Select(r => r.GetComponent<MoveOnPath>().PathName).Distinct().Count() > 1);
            foreach (var rocket in Rockets())
            {
                var move = rocket.GetComponent<MoveOnPath>();
                Vector3 gap = move.PathToFollow.path_objs[move.CurrentWayPointIndex].position - rocket.transform.position;
                // Each rocket's transform.right must be within 0.05 of the unit vector toward its
                // current waypoint, and the rocket must be more than 3 units from its path's
                // origin.
                Assert.True(Vector3.Distance(rocket.transform.right, gap * (1 / gap.magnitude)) < 0.05f);
                Assert.True(Vector3.Distance(rocket.transform.position, move.PathToFollow.transform.position) > 3);
            }

            var first = Rockets()[0].GetComponent<MoveOnPath>();
            string other = first.PathName == "Path_1" ? "Path_2" : "Path_1";
            // SetPathName must switch PathToFollow to the other of Path_1 and Path_2.
            first.SetPathName(other);
            Assert.Equal(other, first.PathToFollow.name);
        }

        [Fact]
        public void TapFiresTheChosenUnlockedSkillTowardIt()
        {
            Own(3);
            Enter(2);
            // Own(3) marks upgrade 3 as owned, but skill 3 is not unlocked. Neither the tap at (0,
            // -3.5) nor the skill 3 tap at (0, 5) may leave a skill object.
            Run("down 0 -3.5", "up 0 -3.5", "press btnSkill_3", "down 0 5", "up 0 5");
            Assert.Null(Skill());

            Run("press btnSkill_1", "down 2 7", "up 2 7", "wait 0.5");
            var skill = Skill();
            Assert.Equal(1, skill.GetComponent<SkillController>().abilityType);
            // Half a second after the skill 1 tap at (2, 7), the skill object has scale 1.5 and
            // sits within 0.1 of (-2.25, 3.6).
            Assert.Equal(1.5f, skill.transform.localScale.x);
            Assert.True(Vector3.Distance(skill.transform.position, new Vector3(-2.25f, 3.6f)) < 0.1f);
        }

        [Fact]
        public void MatchingSkillsStripTheOutermostShieldThenExplodeTheRocket()
        {
            Unlock(3);
            Enter(8);
            Run("wait 3");
            var rocket = Rockets()[0];
            int top = ShieldType(rocket, "top"), middle = ShieldType(rocket, "middle");

            // For any top from -1 to 5, top % 3 + 1 differs from top (1 gives 2, 2 gives 3, 3
            // gives 1), so this shot must not match. The skill object is gone after 2.5 s and the
            // top piece stays.
            FireAt(rocket, top % 3 + 1);
            Run("wait 2.5");
            Assert.Null(Skill());
            Assert.Equal(top, ShieldType(rocket, "top"));

            // The matching skill turns the top piece into Basic, leaves the middle piece as it was
            // and brings the label to 10.
            FireAt(rocket, top);
            Run("wait 2.5");
            Assert.Equal(0, ShieldType(rocket, "top"));
            Assert.Equal(middle, ShieldType(rocket, "middle"));
            Assert.Equal("lblRemainingMissile text=\"10\"", Show("lblRemainingMissile"));

            FireAt(rocket, middle);
            // The loop runs at most 150 frames of 0.02 s, three seconds in all. rocket != null
            // uses the Object operator, so the loop ends once the rocket is destroyed.
            for (int frame = 0; frame < 150 && rocket != null; frame++)
                Run("wait 0.02");
            Assert.True(rocket == null);
            Assert.Equal("lblRemainingMissile text=\"9\"", Show("lblRemainingMissile"));
            Assert.NotNull(GameObject.Find("Explosion(Clone)"));
            // The explosion must be gone 1.1 seconds later.
            Run("wait 1.1");
            Assert.Null(GameObject.Find("Explosion(Clone)"));
        }

        [Fact]
        public void OnlyTheOutermostShieldCanBeStripped()
        {
            Unlock(3);
            Enter(15);
            Run("wait 0.1");
            // First throws if no rocket on seeded level 15 has differing top and middle pieces.
            var rocket = Rockets().First(r => ShieldType(r, "top") != ShieldType(r, "middle"));
            int middle = ShieldType(rocket, "middle");
            // Hitting the inner piece directly must leave it in place and keep a non-Basic top.
            rocket.GetComponent<MoveOnPath>().handleShieldCollision(middle);
            Assert.Equal(middle, ShieldType(rocket, "middle"));
            Assert.NotEqual(0, ShieldType(rocket, "top"));
        }

        [Fact]
        public void RocketsTakeTheCastleDownAndALossBlocksTheWin()
        {
            Enter(2);
            // With no skill fired, health is 75 after 15 s and 0 after 30 s.
            Run("wait 15");
            Assert.Equal("lblHealth text=\"75\"", Show("lblHealth"));
            Run("wait 15");
            Assert.Equal("lblHealth text=\"0\"", Show("lblHealth"));
            Assert.Contains("sprite=Player Entities/Wizard/dead_wizard_purple", Show("WizardOutfitSpriteDead"));
            Assert.Equal("WizardOutfitSprite at=(-8, 1)", Show("WizardOutfitSprite"));
            // A show line without the " inactive" suffix means the object is active.
            Assert.Equal("retryQuitPanel", Show("retryQuitPanel"));
            Assert.Equal("lblResult text=\"Your castle has fallen.\"", Show("lblResult"));
            Assert.Empty(Rockets());
            // The trailing space rules out enemy_castle_destroyed, so the enemy castle must still
            // stand.
            Assert.Contains("sprite=Castles/enemy_castle ", Show("EnemyCastle"));
            Assert.Equal(0, GameManager.GOLD);
            Assert.Equal(0, GameManager.COMPLETEDLEVELS[2]);
        }

        [Fact]
        public void WinningPaysGoldOpensTheNextLevelAndShowsTheResult()
        {
            Enter(1);
            // Closing the tutorial and waiting 21 s wins level 1 with no skill fired.
            Run("press btnCloseTutorial", "wait 21");
            Assert.Contains("sprite=Castles/enemy_castle_destroyed", Show("EnemyCastle"));
            Assert.Contains("score 100 reported to leaderboard leaderboard_score", Log);
            Assert.Equal(100, GameManager.GOLD);
            // The result panel is still inactive at the win. Its text and the camera at (14, 0)
            // are checked 3 s later.
            Assert.Equal("retryQuitPanel inactive", Show("retryQuitPanel"));
            Run("wait 3");
            Assert.Equal("lblResult text=\"You won!\"", Show("lblResult"));
            Assert.Equal("Main Camera at=(14, 0)", Show("Main Camera"));

            Run("press btnRetry");
            Assert.Equal("tutorialPanel", Show("tutorialPanel"));
            Run("press btnCloseTutorial", "wait 25", "press btnQuit");
            // The second win adds another 100 gold.
            Assert.Equal(200, GameManager.GOLD);
            Assert.Equal("btnLevel_2 sprite=Buttons/LevelSelect/button_levelselect_2", Show("btnLevel_2"));
        }

        [Fact]
        public void Levels5And6UnlockSkill3AndOutfit2()
        {
            // High health lets the long waits on levels 5 and 6 end in wins, which
            // COMPLETEDLEVELS[6] confirms.
            PlayerManager.HEALTH = 1000;
            Enter(5);
            Run("wait 36", "press btnQuit", "press btnLevel_6", "wait 40");
            Assert.Equal(1, PlayerManager.PLAYERUNLOCKEDSKILLS[3]);
            // Skill 4 must stay locked.
            Assert.Equal(0, PlayerManager.PLAYERUNLOCKEDSKILLS[4]);
            Assert.Equal(1, PlayerManager.PLAYERUNLOCKEDOUTFITS[2]);
            Assert.Equal(1, GameManager.COMPLETEDLEVELS[6]);
        }

        [Fact]
        public void GizmosDrawEachPath()
        {
            Enter(1);
            Run("gizmos");
            // The "\n" between the two lines means the sphere line must directly follow the line
            // it ends. Nine sphere lines appear in the whole log.
            Assert.Contains("gizmo line (14, 2.5) to (4, 2)\ngizmo sphere (4, 2) radius 0.3\n", Log);
            Assert.Equal(9, Log.Split('\n').Count(l => l.StartsWith("gizmo sphere")));
        }

        [Fact]
        public void DragDrawsAControlLine()
        {
            Enter(1);
            // A down and an up at different points make a drag, which logs a control line between
            // them.
            Run("down 1 2", "up 4 5");
            Assert.Contains("control line drawn from (1, 2) to (4, 5)", Log);
        }
    }
}
