/*
 * Builds every scene in code for the host's scene loader. Build picks a builder by index, and each
 * builder creates objects, adds the game's scripts, fills their public fields and wires button
 * clicks to the scripts' methods by name. Fill makes one object under the canvas for each public
 * UI field, Wire binds a click to a method found by reflection, and Under later moves filled items
 * under a panel or button. Level builds a whole level: castles, camera, three rocket lanes, the
 * missile, explosion and skill prefabs, the difficulty numbers and the level's UI.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds each scene's objects in code, as the editor's scenes hold them: 0 main menu,
    /// 1 level select, 2 upgrade shop, 3 settings, 4 to 23 levels 1 to 20.
    /// </summary>
    public static class Scenes
    {
        public static void Build(int index)
        {
            switch (index)
            {
                case 0: MainMenu(); break;
                case 1: LevelSelect(); break;
                case 2: Shop(); break;
                case 3: Settings(); break;
                // Indices above 3 are levels, so index 4 gives Level(1) and index 23 gives
                // Level(20); an index past 23 still builds a level with n above 20.
                default: Level(index - 3); break;
            }
        }

        static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
        {
            // Every object gets a tag, "Untagged" unless one is given, and is parented only when a
            // parent is passed; otherwise it is a root of the scene.
            var go = new GameObject(name) { tag = tag };
            if (parent != null) go.transform.parent = parent.transform;
            return go;
        }

        static GameObject Obj(string name, GameObject parent, float x, float y)
        {
            var go = Obj(name, parent);
            // Set after parenting, so x and y are world coordinates even under a parent.
            go.transform.position = new Vector3(x, y);
            return go;
        }

        static Button UIButton(string name, GameObject parent)
        {
            var go = Obj(name, parent);
            // The Image comes first so that the level select and shop can set the button's art
            // through GetComponent<Image>().
            go.AddComponent<Image>();
            return go.AddComponent<Button>();
        }

        /// <summary>
        /// A text object under the given component's object, as lblPrice inside the buy button.
        /// </summary>
        static Text Label(string name, Component parent) => Obj(name, parent.gameObject).AddComponent<Text>();
        /// <summary>
        /// Reads a public field by a name built at run time, as btnLevel7; a name with no such
        /// field gives a null FieldInfo and throws.
        /// </summary>
        static T Field<T>(object script, string field) => (T)script.GetType().GetField(field).GetValue(script);
        /// <summary>
        /// The method must match UnityAction, no arguments and void; CreateDelegate throws when the
        /// named method cannot be bound.
        /// </summary>
        static void Wire(Button button, object script, string method) => button.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), script, method));
        /// <summary>
        /// Moves items already made by Fill under a panel or button, so hiding that parent also
        /// hides them.
        /// </summary>
        static void Under(GameObject parent, params Component[] items) => Array.ForEach(items, c => c.transform.parent = parent.transform);
        static Sprite Art(string path) => Resources.Load<Sprite>(path);

        // An object for each public GameObject, Button, Text and Image field of the script, named
        // after the field with '_' before a trailing number (btnUpgrade3 is btnUpgrade_3).
        static void Fill(MonoBehaviour script, GameObject canvas)
        {
            // GetFields sees only public fields, and fields of any other type, such as int, are
            // left untouched.
            foreach (var f in script.GetType().GetFields())
            {
                string name = Regex.Replace(f.Name, @"\d+$", "_$0");
                // Each filled object starts as a direct child of the canvas until Under moves it.
                if (f.FieldType == typeof(GameObject)) f.SetValue(script, Obj(name, canvas));
                if (f.FieldType == typeof(Button)) f.SetValue(script, UIButton(name, canvas));
                if (f.FieldType == typeof(Text)) f.SetValue(script, Obj(name, canvas).AddComponent<Text>());
                if (f.FieldType == typeof(Image)) f.SetValue(script, Obj(name, canvas).AddComponent<Image>());
            }
        }

        static void MainMenu()
        {
            var music = Obj("Game Music");
            music.AddComponent<AudioSource>();
            music.AddComponent<MusicSingleton>();
            var menu = Obj("MainMenu").AddComponent<MainMenu>();
            var canvas = Obj("Canvas");
            // The names must match MainMenu's public methods exactly.
            Wire(UIButton("btnLevelSelect", canvas), menu, "GoToLevelSelect");
            Wire(UIButton("btnUpgrades", canvas), menu, "GoToUpgrades");
            Wire(UIButton("btnSettings", canvas), menu, "GoToSettings");
            Wire(UIButton("btnSound", canvas), menu, "ToggleSound");
        }

        static void LevelSelect()
        {
            var select = Obj("LevelSelect").AddComponent<LevelSelect>();
            Fill(select, Obj("Canvas"));
            select.levelBackground.AddComponent<SpriteRenderer>().sprite = Art("Backgrounds/Level Select Backgrounds/background_levelselect_1");
            Wire(select.btnBack, select, "GoToMainScreen");
            // Buttons for levels 1 to 20: level 1 gets the open art and the rest the locked art,
            // only the first five are active, and button n calls GoToLevel<n>Screen, e.g.
            // GoToLevel7Screen.
            for (int n = 1; n <= 20; n++)
            {
                var button = Field<Button>(select, "btnLevel" + n);
                button.GetComponent<Image>().sprite = Art("Buttons/LevelSelect/button_levelselect_" + (n == 1 ? "1" : "locked"));
                Wire(button, select, "GoToLevel" + n + "Screen");
                button.gameObject.SetActive(n <= 5);
            }
        }

        static void Shop()
        {
            var shop = Obj("PlayerUpgrades").AddComponent<PlayerUpgrades>();
            var canvas = Obj("Canvas");
            Fill(shop, canvas);
            shop.wizardAnimation.AddComponent<SpriteRenderer>();
            shop.wizardAnimation.AddComponent<Animator>();
            // The outfit label goes under its button, which starts hidden, so both stay hidden
            // until the button is shown.
            Under(shop.btnSetOutfit.gameObject, shop.lblSetOutfit);
            shop.btnSetOutfit.gameObject.SetActive(false);
            Wire(shop.btnSetOutfit, shop, "openSelectOutfitPanel");

            // Twelve upgrade buttons with art upgrade_1 to upgrade_12, only the first pressable at
            // first; all share showInformationPanel, and the host's Press makes the pressed button
            // the selected object before its click runs.
            for (int n = 1; n <= 12; n++)
            {
                var button = Field<Button>(shop, "btnUpgrade" + n);
                button.GetComponent<Image>().sprite = Art("Upgrades/upgrade_" + n);
                button.interactable = n == 1;
                Wire(button, shop, "showInformationPanel");
            }
            // The panel's parts move under informationPanel, so showing or hiding the panel
            // carries all of them.
            Under(shop.informationPanel, shop.upgradeIcon, shop.lblBuy, shop.lblUpgradeTitle, shop.lblDescription, shop.btnBuyUpgrade, shop.btnCancel);
            Label("lblPrice", shop.btnBuyUpgrade);
            Wire(shop.btnCancel, shop, "closeInformationPanel");

            Under(shop.outFitSelectPanel, shop.lblSelectOutfitTitle, shop.btnOutfitClose);
            Label("lblClose", shop.btnOutfitClose);
            Wire(shop.btnOutfitClose, shop, "closeSelectOutfitPanel");
            // Outfit buttons 0 to 4, five in all, move into the outfit panel; only outfit 0 is
            // pressable at first, and all call selectOutfit.
            for (int n = 0; n <= 4; n++)
            {
                var button = Field<Button>(shop, "btnOutfit" + n);
                Under(shop.outFitSelectPanel, button);
                button.interactable = n == 0;
                Wire(button, shop, "selectOutfit");
            }
            // The back button is made here rather than by Fill, straight under the canvas.
            Wire(UIButton("btnBack", canvas), shop, "GoToMainScreen");
        }

        static void Settings()
        {
            var settings = Obj("Settings").AddComponent<Settings>();
            Fill(settings, Obj("Canvas"));
            // These buttons come from Fill, so Settings must declare public Button fields of these
            // names.
            Wire(settings.btnEnglish, settings, "SelectEnglish");
            Wire(settings.btnDutch, settings, "SelectDutch");
            Wire(settings.btnChinese, settings, "SelectChinese");
            Wire(settings.btnReturn, settings, "BackToMainMenu");
        }

        // Level n: rockets fly from the enemy castle (right) along three lanes to the wizard's
        // castle (left). Shield types stay within the skills unlocked by then: skills 3, 4 and 5
        // come with levels 5, 10 and 15.
        static void Level(int n)
        {
            // Tagged "Scripts" because CastleController finds LevelManager and UIController
            // through FindGameObjectWithTag("Scripts"), and UIController reaches LevelManager and
            // Player with GetComponent, so all three scripts must share this object.
            var scripts = Obj("Scripts", null, "Scripts");
            var level = scripts.AddComponent<LevelManager>();
            var ui = scripts.AddComponent<UIController>();
            var player = scripts.AddComponent<Player>();
            Obj("GoogleServiceScript").AddComponent<GoogleGameServices>().leaderboardId = "leaderboard_score";

            // Tagged MainCamera so that Camera.main finds it; it starts at x 14, the position of
            // the second pan anchor, while the first anchor is at x 0.
            var camera = Obj("Main Camera", null, "MainCamera");
            camera.transform.position = new Vector3(14, 0, -10);
            camera.AddComponent<Camera>();
            var pan = camera.AddComponent<PanCamera>();
            pan.waitBeforePan = 1;
            pan.PanningSpeed = 2;
            pan.CameraAnchor = Obj("CameraAnchor");
            pan.CameraAnchor.transform.position = new Vector3(0, 0, -10);
            pan.CameraAnchor2 = Obj("CameraAnchor_2");
            pan.CameraAnchor2.transform.position = new Vector3(14, 0, -10);
            var drawer = camera.AddComponent<LineDrawer>();
            drawer.material = new Material();
            drawer.lineDrawnEvent = new UnityEvent();
            // Each time a line is drawn, logs the end points of the last object tagged
            // controlLine.
            drawer.lineDrawnEvent.AddListener(() =>
            {
                var line = GameObject.FindGameObjectsWithTag("controlLine").Last().GetComponent<LineRenderer>();
                Debug.Log("control line drawn from " + (Vector2)line.GetPosition(0) + " to " + (Vector2)line.GetPosition(1));
            });

            // The wizard's castle sits at x -8 with a collider of radius 1.5, and each rocket that
            // hits it takes 25 off its health.
            var castle = Obj("WizardCastle", null, -8, 0);
            castle.tag = "target";
            castle.AddComponent<SpriteRenderer>().sprite = Art("Castles/wizard_castle");
            castle.AddComponent<CircleCollider2D>().radius = 1.5f;
            castle.AddComponent<CastleController>().damage = 25;
            level.WizardOutfitSprite = Obj("WizardOutfitSprite", castle, -8, 1);
            level.WizardOutfitSprite.AddComponent<SpriteRenderer>();
            level.WizardOutfitSpriteDead = Obj("WizardOutfitSpriteDead", castle, -8, 1);
            level.WizardOutfitSpriteDead.AddComponent<SpriteRenderer>();
            player.skillSpawnPoint = Obj("skillSpawnPoint", castle, -5.5f, 1);

            // The enemy castle at x 20 gets no collider, so no collision ever reaches its
            // CastleController; the destroyed sprite is shown on it through DestroyCastleOnWin.
            level.EnemyCastle = Obj("EnemyCastle", null, 20, 0);
            level.EnemyCastle.AddComponent<SpriteRenderer>().sprite = Art("Castles/enemy_castle");
            level.EnemyCastle.AddComponent<CastleController>();
            level.EnemyDestroySprite = Art("Castles/enemy_castle_destroyed");
            level.WizardDestroySprite = Art("Castles/wizard_castle_destroyed");
            level.Camera = camera;

            // Three lanes at y 2.5, 0 and -2.5, named Path_1 to Path_3; the waypoints run from x
            // 14 to x -8 and close in on the centre, so the top lane goes 2.5, 2, 1.5, 1.25.
            level.Paths = new[] { 2.5f, 0f, -2.5f }.Select((y, i) =>
            {
                var path = Obj("Path_" + (i + 1), null, 18, y);
                path.tag = "PathContainer";
                path.AddComponent<EditorPathScript>();
                Obj("Waypoint_1", path, 14, y);
                Obj("Waypoint_2", path, 4, y * 0.8f);
                Obj("Waypoint_3", path, -4, y * 0.6f);
                Obj("Waypoint_4", path, -8, y * 0.5f);
                return path;
            }).ToArray();

            var explosion = EngineHost.Prefab("Explosion");
            explosion.AddComponent<SpriteRenderer>().sprite = Art("Animations/Explosion/explosion");
            explosion.AddComponent<TimedDestroy>().Timer = 1;

            var missile = EngineHost.Prefab("Missile");
            // The tag is what CastleController checks before taking damage off.
            missile.tag = "Missile";
            var move = missile.AddComponent<MoveOnPath>();
            move.Speed = 2;
            move.RotationSpeed = 5;
            move.ReachDistance = 0.2f;
            move.ExplosionAnimation = explosion;
            missile.AddComponent<GetPath>();
            missile.AddComponent<CircleCollider2D>();
            // Three shield pieces side by side at x -0.35, 0 and 0.35, each with its own small
            // collider.
            foreach (var (piece, x) in new[] { ("bottom", -0.35f), ("middle", 0f), ("top", 0.35f) })
            {
                var shield = Obj("missle_shieldpiece_" + piece, missile, x, 0);
                shield.AddComponent<SpriteRenderer>();
                shield.AddComponent<CircleCollider2D>().radius = 0.3f;
                shield.AddComponent<ShieldColliderScript>();
            }
            level.MissilePrefab = missile;

            var skill = EngineHost.Prefab("Skill_Entity");
            skill.AddComponent<SkillController>();
            skill.AddComponent<SpriteRenderer>();
            skill.AddComponent<Animator>();
            skill.AddComponent<CircleCollider2D>();
            skill.AddComponent<TimedDestroy>().Timer = 3;
            player.skillPrefab = skill;

            // Difficulty by level n, with integer division: rockets 2 + n (3 at level 1, 22 at
            // level 20); shields 1 for levels 1 to 7, 2 for 8 to 14, 3 for 15 to 20; shield types
            // 2 for 1 to 5, 3 for 6 to 10, 4 for 11 to 15, 5 for 16 to 20; score 80 + 20n, so 100
            // at level 1.
            level.AmountOfRockets = level.totalMissileForLevel = 2 + n;
            level.SpawnRate = 3;
            level.ShieldAmount = 1 + (n - 1) / 7;
            level.ShieldTypeAmount = 2 + (n - 1) / 5;
            level.isTutorialPresent = n == 1;
            // UIController.retry reloads scene levelNo + 3, which is this level again.
            player.levelNo = (byte)n;
            player.LevelScore = 80 + 20 * n;

            var canvas = Obj("Canvas");
            // Fill makes UIController's labels and result panel; its int field activeSkill is left
            // for the next line.
            Fill(ui, canvas);
            ui.activeSkill = 1;
            for (int k = 1; k <= 5; k++)
            {
                // Copies k so that each click handler keeps its own number rather than the loop
                // variable's last value.
                int skillNo = k;
                UIButton("btnSkill_" + k, canvas).onClick.AddListener(() => ui.setActiveSkill(skillNo));
            }
            var retry = UIButton("btnRetry", canvas);
            var quit = UIButton("btnQuit", canvas);
            Wire(retry, ui, "retry");
            Wire(quit, ui, "quit");
            // The retry and quit buttons go under the result panel, which UIController.Start hides
            // until setRetryQuitScreen shows it.
            Under(ui.retryQuitPanel, ui.lblResult, retry, quit);

            if (level.isTutorialPresent)
            {
                var tutorial = Obj("tutorialPanel", canvas);
                var close = UIButton("btnCloseTutorial", tutorial);
                // Listeners run in the order added: the game starts, then the tutorial panel is
                // hidden.
                close.onClick.AddListener(level.startGame);
                close.onClick.AddListener(() => tutorial.SetActive(false));
            }
        }
    }
}
