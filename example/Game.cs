// The engine's part for the scripts under src/: builds the scenes and assets they expect, with blank
// art and sound under the names they use, runs frames and feeds the commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DG.Tweening;
using Platform;
using Rooster;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Main reads one command per line until standard input ends or a script calls
    /// Application.Quit. Every command except wait, show and an unknown word is followed by Settle,
    /// so whatever it started, a scene load included, has finished before the next line is read.
    /// </summary>
    public static class Game
    {
        public static void Main()
        {
            // MenuScene is built and started before the first command is read.
            Start();
            string line;
            // HasQuit is tested before ReadLine, so no further line is consumed after a quit;
            // ReadLine gives null at the end of input.
            while (!Host.HasQuit && (line = Console.ReadLine()) != null)
            {
                Run(line);
            }
        }

        /// <summary>A launch: the engine starts afresh and loads MenuScene.</summary>
        public static void Start()
        {
            // Reset removes the scene's objects and flags, but not Host.Scenes or Host.Assets, and
            // not PlayerPrefs. That is why the builders are registered only when the table is
            // still empty, so a later Start reuses the scenes and prefabs made the first time.
            Host.Reset();
            if (Host.Scenes.Count == 0)
            {
                Register();
            }
            // LoadLevel only records the name; Settle's first frame builds the scene at its end,
            // and the second runs the new scripts' Start and Update.
            Application.LoadLevel("MenuScene");
            Settle();
        }

        /// <summary>One command; it ends with what it caused having run.</summary>
        public static void Run(string line)
        {
            // RemoveEmptyEntries makes runs of spaces count as one. An empty or all-space line
            // leaves no words, so words[0] inside the try throws and the line is reported as a bad
            // command.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // A missing argument throws on its index, and a word that is not a number, bool or
                // key name throws when parsed; the catch below turns each of these into "bad
                // command".
                switch (words[0])
                {
                    case "key":
                        // Press only queues the key. The next Frame moves it to the keys that are
                        // down, so "key Escape" makes Input.GetKeyDown(KeyCode.Escape) true during
                        // the first Settle frame only.
                        Host.Press(Enum.Parse<KeyCode>(words[1]));
                        break;
                    case "send":
                        // Find has already printed "no object" when it returns null; ?. then skips
                        // the message. Otherwise every component of the object that has a
                        // parameterless method of that name gets the call.
                        Find(words[1])?.SendMessage(words[2]);
                        break;
                    case "touch":
                    case "leave":
                        // Find can give null for either name; Contact tolerates that, so one
                        // unknown name prints "no object" and sends nothing.
                        Contact(Find(words[1]), Find(words[2]), words[0] == "touch" ? "OnTriggerEnter2D" : "OnTriggerExit2D");
                        break;
                    case "wait":
                        // The seconds are turned into frames of Host.Step and run at once, with no
                        // Settle afterwards: "wait 1" runs 50 frames and "wait 0.5" runs 25. The
                        // invariant culture makes the decimal point a dot whatever the machine's
                        // locale.
                        Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                        return;
                    case "show":
                        // It only prints, and the return skips Settle, so no frame runs.
                        Show(words[1]);
                        return;
                    case "ad":
                        // It replaces the ad data held by the exit popup's ItemAd, which only the
                        // MenuScene builder creates.
                        RoosterPopupExit.Instance.itemAd.gameAd = new GameAd { _id = words[1], url = words[2] };
                        break;
                    case "update":
                        // The second word must parse as a bool ("true" or "false", in any case),
                        // the third is the url and the rest is rejoined with single spaces. For
                        // "update true URL Please update now", forceUpdate is true, url is "URL"
                        // and message is "Please update now".
                        var config = new GameConfig { forceUpdate = bool.Parse(words[1]), url = words[2], message = string.Join(" ", words.Skip(3)) };
                        RoosterPopupUpdate.Instance.Show(new GameAd { gameConfig = config });
                        break;
                    default:
                        // Unknown words print the list of commands and run no frame.
                        Host.Print("commands: key, send, touch, leave, wait, show, ad, update (see README)");
                        return;
                }
            }
            catch (Exception)
            {
                // This catches only what the command itself throws, including an exception from a
                // script called directly, such as RoosterPopupUpdate.Show. Scripts run during
                // frames report their own exceptions through Host.Call instead.
                Host.Print("bad command: " + line);
                return;
            }
            // Settle sits outside the try, so a frame is never cut short by the parsing catch.
            Settle();
        }

        /// <summary>Two frames: a scene loaded at the end of the first starts in the second.</summary>
        static void Settle()
        {
            Host.Frame();
            Host.Frame();
        }

        /// <summary>NAME, or NAME#N for the Nth of that name in creation order.</summary>
        static GameObject Find(string name)
        {
            // "Coin#2" splits into "Coin" and "2" and gives the second Coin created. "Coin#0"
            // gives index -1, which ElementAtOrDefault turns into null, like an N past the last
            // match. A non-numeric N throws FormatException, which Run catches. Objects holds
            // inactive objects too, but not prefab objects.
            var parts = name.Split('#');
            var found = Host.Objects.Where(g => g.name == parts[0]).ElementAtOrDefault(parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0);
            if (found == null)
            {
                // Null is still returned after the message, so every caller must handle it.
                Host.Print("no object " + name);
            }
            return found;
        }

        /// <summary>A trigger contact between two enabled colliders of active objects.</summary>
        static void Contact(GameObject a, GameObject b, string message)
        {
            // With a null object the collider stays null. The implicit bool of Object used below
            // also treats a destroyed collider as false.
            var colliderA = a?.GetComponent<Collider2D>();
            var colliderB = b?.GetComponent<Collider2D>();
            // When any condition fails nothing is sent and nothing is printed, as with two
            // colliders that cannot meet.
            if (colliderA && colliderB && colliderA.enabled && colliderB.enabled && a.activeInHierarchy && b.activeInHierarchy)
            {
                // a is told first, with b's collider, and then b with a's. A script that reacts by
                // disabling something can therefore change what the second call does.
                a.SendMessage(message, colliderB);
                b.SendMessage(message, colliderA);
            }
        }

        /// <summary>
        /// For example, "Player: active, position (0, 0, 0), rotation 0, scale (1, 1, 1)". The
        /// position is the world one, the sum of the local positions up the parent chain.
        /// </summary>
        static void Show(string name)
        {
            var go = Find(name);
            if (go != null)
            {
                var t = go.transform;
                // The invariant format keeps a dot as the decimal point. The "0.##" pattern prints
                // at most two decimals and drops trailing zeros, so 90 prints "90" and 12.5 prints
                // "12.5".
                Host.Print(FormattableString.Invariant($"{name}: {(go.activeInHierarchy ? "active" : "inactive")}, position {t.position}, rotation {t.localRotation.eulerAngles.z:0.##}, scale {t.localScale}"));
            }
        }

        /// <summary>
        /// Objects made during a scene or prefab build are not woken yet, so SetActive(false) here
        /// only marks them; the scene's scripts see the inactive state when they wake. Parts are
        /// laid out along x only.
        /// </summary>
        static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0, bool active = true)
        {
            var go = new GameObject(name) { tag = tag };
            go.transform.parent = parent == null ? null : parent.transform;
            go.transform.localPosition = new Vector3(x, 0, 0);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Each component gets its own new object under the given name, which is how Find and show
        /// reach it.
        /// </summary>
        static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent, active: active).AddComponent<T>();
        }

        static void Sounds()
        {
            // Every scene builder calls this, so each scene gets its own SoundManager. Its clips
            // are blank ones under the names the scripts play.
            var sound = Add<SoundManager>("SoundManager");
            sound.musics = Clips("bg_theme", "main_game");
            sound.sounds = Clips("click", "get_coin", "get_bullet", "get_key", "enemy_die", "hit", "game_over", "victory");
        }

        static List<AudioClip> Clips(params string[] names)
        {
            // All clips share the same trivial arguments; only the name matters, since it is what
            // gets printed when a clip plays.
            return names.Select(n => AudioClip.Create(n, 1, 1, 44100, false)).ToList();
        }

        static void Register()
        {
            // A scene builder runs inside Host.Build when its scene loads, so every field set here
            // is in place before any Awake or OnEnable runs.
            Host.Scenes["MenuScene"] = () =>
            {
                Sounds();
                var menu = Add<MenuScene>("MenuScene");
                menu.btnPlay = Add<tk2dButton>("Play", menu.gameObject);
                menu.btnMoreGame = Add<tk2dButton>("MoreGames", menu.gameObject);
                menu.btnSound = Add<tk2dButton>("Sound", menu.gameObject);
                menu.btnMusic = Add<tk2dButton>("Music", menu.gameObject);
                menu.soundSprite = Add<tk2dSprite>("SoundIcon", menu.gameObject);
                menu.musicSprite = Add<tk2dSprite>("MusicIcon", menu.gameObject);
                menu.box = Obj("Box", active: false);
                var exit = Add<RoosterPopupExit>("RoosterPopupExit");
                exit.itemAd = Add<ItemAd>("ItemAd", exit.gameObject, false);
                exit.transform.localPosition = Vector3.one * 2000;
                var update = Add<RoosterPopupUpdate>("RoosterPopupUpdate");
                update.txtMessage = Add<UILabel>("Message", update.gameObject);
                update.transform.position = Vector3.one * 1000;
            };

            // An empty scene: loading it only removes the objects that are not kept.
            Host.Scenes["MoreGameLandscape"] = () => { };

            // The door is built once, kept out of the scene, and never woken; MapManager gets the
            // asset and must instantiate it for its copies to run.
            var door = Host.Prefab(() =>
            {
                var item = Add<LevelItem>("LevelDoor");
                item.txtLevel = Add<UILabel>("Label", item.gameObject);
                item.DoorSprite = Add<UISprite>("Door", item.gameObject);
                item.effect = Obj("Effect", item.gameObject);
                return item.gameObject;
            });
            Host.Scenes["MapScene"] = () =>
            {
                Sounds();
                var map = Add<MapManager>("MapManager");
                map.levelPref = door;
                map.gridMain = Add<UIGrid>("Grid");
            };

            Host.Scenes["MainGame"] = () =>
            {
                Sounds();
                var game = Add<PlatformGameManager>("PlatformGameManager");
                game.JetpackBar = Add<JetpackBar>("JetpackBar");
                game.buttonPause = Add<tk2dButton>("Pause");
                game.controller = Obj("Controller");
                game.tutorial = Obj("Tutorial");
                game.buttonSkip = Add<tk2dButton>("Skip", game.tutorial);
                var ui = Add<UIManager>("UIManager");
                // UIRoot starts inactive, and the popups under it are inactive too. A popup
                // therefore shows only when both UIRoot and the popup itself are set active.
                ui.UIRoot = Obj("UIRoot", active: false);
                var victory = Add<PopupVictory>("PopupVictory", ui.UIRoot, false);
                victory.txtCoin = Add<UILabel>("Coins", victory.gameObject);
                victory.txtScore = Add<UILabel>("Score", victory.gameObject);
                // Five inactive particle effects, named Effect1 to Effect5.
                victory.effect = Enumerable.Range(1, 5).Select(i => Add<ParticleSystem>("Effect" + i, victory.gameObject, false)).ToList();
                ui.popupVictory = victory.gameObject;
                ui.popupLose = Add<PopupLose>("PopupLose", ui.UIRoot, false).gameObject;
                var settings = Add<PopupSettings>("PopupSettings", ui.UIRoot, false);
                settings.txtSound = Add<UILabel>("SoundLabel", settings.gameObject);
                settings.txtMusic = Add<UILabel>("MusicLabel", settings.gameObject);
                ui.popupSettings = settings.gameObject;
                var gold = Add<GoldManager>("GoldManager");
                gold.TxtGold = Add<tk2dTextMesh>("GoldText", gold.gameObject);
                var bullet = Add<BulletManager>("BulletManager");
                bullet.TxtNumberBullet = Add<tk2dTextMesh>("BulletText", bullet.gameObject);
                var key = Add<KeyManager>("KeyManager");
                key.TxtKey = Add<tk2dTextMesh>("KeyText", key.gameObject);
                var life = Add<LifeManager>("LifeManager");
                life.TxtLife = Add<tk2dTextMesh>("LifeText", life.gameObject);
                var score = Add<ScoreManager>("ScoreManager");
                score.TxtScore = Add<tk2dTextMesh>("ScoreText", score.gameObject);
                var helper = Add<HelperManager>("HelperManager");
                helper.panel = Obj("HelperPanel", helper.gameObject, active: false).transform;
                helper.txtMessage = Add<tk2dTextMesh>("HelperText", helper.panel.gameObject);
                Add<CheckPointManager>("CheckPointManager");
            };

            // One layout serves every level: one of each thing the scripts handle, along x.
            var level = Host.Prefab(() =>
            {
                // Every copy of this level is named "[w1_map]", whatever asset key loaded it.
                var root = new GameObject("[w1_map]");
                // Every part gets a BoxCollider2D so that touch and leave can reach it, because
                // Contact requires a Collider2D on both objects.
                GameObject Part(string name, string tag, float x, GameObject parent = null)
                {
                    var go = Obj(name, parent ?? root, tag, x);
                    go.AddComponent<BoxCollider2D>();
                    return go;
                }
                ItemGame Item(string name, ItemGame.ItemType type, float x, bool hidden = false)
                {
                    var item = Part(name, Tags.Item, x).AddComponent<ItemGame>();
                    item.itemType = type;
                    item.isHidden = hidden;
                    return item;
                }
                // The x values only keep the parts apart and in order: the player is at 0 and the
                // others at 2 to 20.
                var player = Part("Player", Tags.Player, 0);
                player.AddComponent<Player>().protectObj = Obj("Protect", player, active: false);
                player.AddComponent<CharacterBehavior>();
                player.AddComponent<CharacterJetpack>();
                player.AddComponent<Renderer>();
                Item("Coin", ItemGame.ItemType.Gold, 2);
                Item("Ammo", ItemGame.ItemType.Bullet, 3);
                Item("Key1", ItemGame.ItemType.Key, 4);
                // The two jars are items marked hidden; the coin and key at x = 2 and 4 are the
                // plain kind.
                Item("KeyJar", ItemGame.ItemType.Key, 5, true);
                Item("Jetpack", ItemGame.ItemType.Jetpack, 6);
                Item("Helper", ItemGame.ItemType.Helper, 7).descriptionHelper = "Jump on the enemy's head";
                Item("CheckPoint", ItemGame.ItemType.CheckPoint, 8);
                Item("GoldJar", ItemGame.ItemType.Gold, 9, true);
                var gate = Part("Gate", Tags.GateItem, 10);
                gate.AddComponent<tk2dSpriteAnimator>();
                // GateOut hangs from the level root at x = 30, not from the gate, so it stays put
                // when the gate moves.
                gate.AddComponent<GateItem>().GateOut = Obj("GateOut", root, x: 30).transform;
                Part("Trap", Tags.Trap, 11).AddComponent<TrapItem>();
                var enemy = Part("Enemy", Tags.Enemy, 12);
                enemy.AddComponent<CorgiController>();
                enemy.AddComponent<Enemy>();
                // Both heads and EnemyTouch sit at local x = 0 under their enemy, so they share
                // its position.
                Part("Head", Tags.EnemyHead, 0, enemy);
                Part("EnemyTouch", "Untagged", 0, enemy).AddComponent<EnemyTouch>();
                var pathEnemy = Part("PathEnemy", Tags.Enemy, 13);
                pathEnemy.AddComponent<DOTweenPath>();
                pathEnemy.AddComponent<Enemy>();
                Part("Head", Tags.EnemyHead, 0, pathEnemy);
                Part("Brick", Tags.BrickPlatform, 14).AddComponent<BrickPlatform>();
                var lever = Part("Lever", Tags.Lever, 15);
                lever.AddComponent<tk2dSpriteAnimator>();
                lever.AddComponent<Lever>().jumper = Obj("Jumper", lever);
                var finish = Part("Finish", Tags.Finish, 16);
                finish.AddComponent<tk2dSpriteAnimator>();
                finish.AddComponent<FinishGate>();
                Part("Out", Tags.Out, 17);
                Part("Shot", "Untagged", 18).AddComponent<Weapon>();
                // The rotor has no collider, so touch and leave cannot reach it.
                Obj("Rotor", root, x: 19).AddComponent<Rotate>().speed = 2;
                Part("Touch", Tags.Touch, 20);
                return root;
            });
            // All 25 keys, from "[w1_map1]" to "[w1_map25]", name the same asset, so every level
            // loads this one layout.
            for (int i = 1; i <= 25; i++)
            {
                Host.Assets["[w1_map" + i + "]"] = level;
            }

            foreach (var name in new[] { "Gold", "Bullet", "Key" })
            {
                // The foreach variable is fresh in each pass, and Prefab runs the builder at once,
                // so each asset is named after its own key.
                Host.Assets[name] = Host.Prefab(() => Obj(name));
            }
            Host.Assets["[Explosion]Explosion1"] = Host.Prefab(() =>
            {
                var explosion = Obj("[Explosion]Explosion1");
                explosion.AddComponent<tk2dSpriteAnimator>();
                // The explosion's timeDestroy of 0.5 seconds is about 25 frames of Host.Step at a
                // time scale of 1.
                explosion.AddComponent<Explosion>().timeDestroy = 0.5f;
                return explosion;
            });
        }
    }
}
