/*
 * Plays the game end to end through text commands, then checks the lines the host printed, named
 * objects in Host.Objects and the game's singleton managers. xUnit builds a new instance for every
 * test, so the constructor gives each test a fresh launch from cleared prefs. Play returns only
 * the lines its commands added, Find looks an object up by name, and EnterLevel and Win chain the
 * commands that reach level one and finish it. Parallel runs are turned off because every test
 * shares the same static host, prefs and singletons.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using Platform;
using Rooster;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test launches the game as the example does, from cleared PlayerPrefs, and plays it
    /// with the example's commands.
    /// </summary>
    public class GameTests
    {
        public GameTests()
        {
            // Prefs are cleared before Start so the launch takes the first-launch path, which the
            // first test checks gives max level 1 with sound and music on.
            PlayerPrefs.DeleteAll();
            // These popup flags are static, so one left open by an earlier test would otherwise
            // carry into this one.
            RoosterPopupExit.IsShow = RoosterPopupUpdate.IsShow = false;
            Game.Start();
        }

        /// <summary>Runs the commands and gives the lines they printed.</summary>
        static List<string> Play(params string[] commands)
        {
            // Counting the lines first lets the result skip everything printed before. For
            // example, with 10 lines present and 3 more printed, the result holds just those 3.
            int from = Host.Printed.Count;
            foreach (var command in commands)
            {
                // Commands run in order, and each sees the state the earlier ones left, so a wait
                // after a touch advances the timers that the touch started.
                Game.Run(command);
            }
            return Host.Printed.Skip(from).ToList();
        }

        static GameObject Find(string name)
        {
            // Gives the first object with that name, or null when there is none. Tests use null to
            // show that an object was destroyed.
            return Host.Objects.FirstOrDefault(g => g.name == name);
        }

        static void EnterLevel(int level = 1)
        {
            // The pref is set before the map loads, because the door tests show a door above
            // max_level only clicks. The #level suffix picks that door among the 25 named
            // LevelDoor.
            PlayerPrefs.SetInt("max_level", level);
            Play("send Play OnClick", "send LevelDoor#" + level + " OnClick");
        }

        static void Win()
        {
            // Both keys are needed: the player takes Key1 and the shot breaks the jar holding the
            // other. The 0.7 s wait covers the victory popup, which the finish test shows appears
            // between 0.6 s and 0.7 s after touching Finish.
            Play("touch Player Key1", "touch Shot KeyJar", "touch Player Finish", "wait 0.7");
        }

        [Fact]
        public void FirstLaunchUnlocksLevelOneAndTurnsSoundOnLaterLaunchKeepsProgress()
        {
            // A launch with empty prefs gives max level 1, turns sound and music on and starts the
            // menu theme.
            Assert.Equal(1, GameSharePref.GetMaxLevel());
            Assert.True(SoundManager.Instance.IsSoundOn && SoundManager.Instance.IsMusicOn);
            Assert.Contains("music: bg_theme", Host.Printed);

            // Start runs again without clearing prefs, so it should keep the saved level 4 and the
            // music-off setting.
            PlayerPrefs.SetInt("max_level", 4);
            SoundManager.Instance.MusicOff();
            Game.Start();
            Assert.Equal(4, GameSharePref.GetMaxLevel());
            // The earlier theme line is gone, so Start also begins a new printed list, and with
            // music off no theme is played.
            Assert.DoesNotContain("music: bg_theme", Host.Printed);
            Assert.Contains("MusicIcon sprite: slice2173_", Host.Printed);
        }

        [Fact]
        public void MenuButtonsLoadTheirScenesAndToggleSoundAndMusic()
        {
            // Each click flips one setting and swaps its icon. Turning music off also stops the
            // theme that is playing, and turning it on again restarts it.
            Assert.Contains("SoundIcon sprite: slice2174_", Play("send Sound OnClick"));
            Assert.False(SoundManager.Instance.IsSoundOn);
            var lines = Play("send Music OnClick");
            Assert.Contains("MusicIcon sprite: slice2173_", lines);
            Assert.Contains("music stopped: bg_theme", lines);
            Assert.False(SoundManager.Instance.IsMusicOn);
            Assert.Contains("music: bg_theme", Play("send Music OnClick"));

            Assert.Contains("scene loaded: MoreGameLandscape", Play("send MoreGames OnClick"));
            // MoreGames has left the menu, so Start relaunches it before Play is clicked.
            Game.Start();
            Assert.Contains("scene loaded: MapScene", Play("send Play OnClick"));
        }

        [Fact]
        public void SoundsAndMusicStaySilentWhileOff()
        {
            Play("send Sound OnClick", "send Music OnClick");
            // Loading the map and returning to the menu would normally play sounds and start the
            // theme, but with both settings off no line of either kind appears.
            var lines = Play("send Play OnClick", "send MapManager OnClickExit");
            Assert.DoesNotContain(lines, l => l.StartsWith("sound:") || l.StartsWith("music:"));
        }

        [Fact]
        public void ExitPopupOpensOnEscapeTriesThePromotedGameCancelsAndQuits()
        {
            // Escape shows the exit popup by moving it to the origin and activating Box.
            Play("key Escape");
            Assert.True(RoosterPopupExit.IsShow);
            Assert.True(Find("Box").activeSelf);
            Assert.Equal(Vector3.zero, Find("RoosterPopupExit").transform.localPosition);
            // With no promoted game supplied yet, Try prints nothing.
            Assert.Empty(Play("send RoosterPopupExit OnClickTry"));

            // The ad command supplies an id and a link. Try then logs the exit click, logs the ad
            // click with that id and opens the link, in that order.
            var lines = Play("ad 7 http://game.test", "send RoosterPopupExit OnClickTry");
            Assert.Equal(new[] { "ad: PutClickInExitGame", "ad: PutClickAd 7", "url: http://game.test" }, lines);

            // Cancel clears the flag, hides Box and moves the popup to 2000 on every axis.
            Play("send RoosterPopupExit OnClickCancel");
            Assert.False(RoosterPopupExit.IsShow || Find("Box").activeSelf);
            Assert.Equal(Vector3.one * 2000, Find("RoosterPopupExit").transform.localPosition);
            Play("send RoosterPopupExit OnClickExit");
            Assert.True(Host.HasQuit);
        }

        [Fact]
        public void UpdateNoticeShowsItsMessageDownloadsAndForcedCancelQuits()
        {
            // The update command takes a forced flag, a link and the words of the message, and the
            // message is shown as text.
            Assert.Contains("Message text: A new version", Play("update false http://update.test A new version"));
            // Download opens the notice's link and closes it.
            Assert.Contains("url: http://update.test", Play("send RoosterPopupUpdate OnClickDownload"));
            Assert.False(RoosterPopupUpdate.IsShow);

            // Cancelling an unforced notice only closes it, while cancelling a forced one quits
            // the game.
            Play("update false http://update.test Later", "send RoosterPopupUpdate OnCancel");
            Assert.False(Host.HasQuit || RoosterPopupUpdate.IsShow || Find("Box").activeSelf);
            Play("update true http://update.test Now", "send RoosterPopupUpdate OnCancel");
            Assert.True(Host.HasQuit);
        }

        [Fact]
        public void ExitPopupAndUpdateNoticeNeverOpenOverEachOther()
        {
            // While the notice is open, Escape leaves the exit popup closed.
            Play("update false http://update.test Notice", "key Escape");
            Assert.False(RoosterPopupExit.IsShow);
            // Once the notice is cancelled, Escape opens the exit popup, and a new notice then
            // prints nothing and stays closed.
            Play("send RoosterPopupUpdate OnCancel", "key Escape");
            Assert.Empty(Play("update false http://update.test Notice"));
            Assert.False(RoosterPopupUpdate.IsShow);
        }

        [Fact]
        public void LevelMapShowsTwentyFiveDoorsWithTheOpenOnesMarked()
        {
            // With max level 3 the map should build all 25 doors and mark only the first three as
            // open through their Effect child.
            PlayerPrefs.SetInt("max_level", 3);
            Play("send Play OnClick");
            var doors = Host.Objects.Where(g => g.name == "LevelDoor").ToList();
            Assert.Equal(25, doors.Count);
            var open = doors.Select(d => d.transform.FindChild("Effect").gameObject.activeSelf).ToList();
            Assert.Equal(new[] { true, true, true, false }, open.Take(4));
            Assert.Equal(3, open.Count(o => o));
            // The last door's label reads Level 25, so each label holds its door's number.
            Assert.Contains("Label text: Level 25", Host.Printed);
            Assert.Contains("scene loaded: MenuScene", Play("send MapManager OnClickExit"));
        }

        [Fact]
        public void OpenDoorStartsItsLevelAndLockedDoorOnlyClicks()
        {
            PlayerPrefs.SetInt("max_level", 3);
            Play("send Play OnClick");
            // A locked door only plays the click sound: no level is set and no scene loads.
            Assert.Equal(new[] { "sound: click" }, Play("send LevelDoor#4 OnClick"));

            // An open door stores its level as the current level, loads MainGame, switches to the
            // game music and creates that level's map object.
            var lines = Play("send LevelDoor#3 OnClick");
            Assert.Equal(3, GameSharePref.GetCurrentLevel());
            Assert.Contains("scene loaded: MainGame", lines);
            Assert.Contains("music: main_game", lines);
            Assert.NotNull(Find("[w1_map3]"));
            // Level 3 shows no tutorial, since only level one shows it.
            Assert.False(Find("Tutorial").activeSelf);
        }

        [Fact]
        public void LevelOneShowsTheTutorialUntilSkip()
        {
            EnterLevel();
            Assert.NotNull(Find("[w1_map1]"));
            Assert.True(Find("Tutorial").activeSelf);
            // Skip hides the tutorial after a short delay rather than at once. It is still shown
            // right after the click and gone within 0.1 s.
            Play("send Skip OnClick");
            Assert.True(Find("Tutorial").activeSelf);
            Play("wait 0.1");
            Assert.False(Find("Tutorial").activeSelf);
        }

        [Fact]
        public void PauseStopsTimeAndSettingsToggleResumeAndExit()
        {
            EnterLevel();
            // Pause sets the time scale to 0, so the tutorial's pending hide waits through a whole
            // second of unscaled waiting. The settings labels show both settings on.
            var lines = Play("send Skip OnClick", "send Pause OnClick", "wait 1");
            Assert.Equal(0, Time.timeScale);
            Assert.True(Find("Tutorial").activeSelf);
            Assert.Contains("SoundLabel text: Sound : On", lines);
            Assert.Contains("MusicLabel text: Music : On", lines);

            Assert.Contains("SoundLabel text: Sound : Off", Play("send PopupSettings OnClickSound"));
            Assert.False(SoundManager.Instance.IsSoundOn);
            lines = Play("send PopupSettings OnClickMusic", "send PopupSettings OnClickMusic");
            // Two music clicks give four lines in this order: the off label, the music stopping,
            // the on label, then the music playing again.
            Assert.Equal(new[] { "MusicLabel text: Music : Off", "music stopped: main_game", "MusicLabel text: Music : On", "music: main_game" }, lines);

            // Resume restores a time scale of 1, and the hide delayed by Skip then finishes within
            // 0.1 s.
            Play("send PopupSettings OnClickResume", "wait 0.1");
            Assert.Equal(1, Time.timeScale);
            Assert.False(Find("PopupSettings").activeSelf || Find("Tutorial").activeSelf);
            Assert.Contains("scene loaded: MenuScene", Play("send Pause OnClick", "send PopupSettings OnClickExit"));
        }

        [Fact]
        public void PauseIsRefusedUnderAWonOrLostLevel()
        {
            EnterLevel();
            // After a loss, Pause neither opens the settings nor stops time.
            Play("touch Player Out", "send Pause OnClick");
            Assert.False(Find("PopupSettings").activeSelf);
            Assert.Equal(1, Time.timeScale);

            // Replay reloads the level, and after a win Pause is refused in the same way.
            Play("send PopupLose OnClickReplay");
            Win();
            Play("send Pause OnClick");
            Assert.False(Find("PopupSettings").activeSelf);
        }

        [Fact]
        public void PickupsCountOnTheHudAndTheHelperSignShowsAndHides()
        {
            EnterLevel();
            // Each pickup updates its own HUD text and is destroyed. Keys count toward the 2 the
            // level needs.
            Assert.Contains("GoldText text: x1", Play("touch Player Coin"));
            Assert.Contains("BulletText text: x1", Play("touch Player Ammo"));
            Assert.Contains("KeyText text: 1 / 2", Play("touch Player Key1"));
            Assert.Contains("Player: ResetJetpack", Play("touch Player Jetpack"));
            Assert.Null(Find("Coin") ?? Find("Ammo") ?? Find("Key1") ?? Find("Jetpack"));

            // The helper sign shows its text while the player touches it and hides its panel when
            // he leaves, but the sign itself stays.
            Assert.Contains("HelperText text: Jump on the enemy's head", Play("touch Player Helper"));
            Assert.True(Find("HelperPanel").activeSelf);
            Play("leave Player Helper");
            Assert.False(Find("HelperPanel").activeSelf);
            Assert.NotNull(Find("Helper"));
        }

        [Fact]
        public void ShotBreaksTheHiddenJarAndThePooledGoldRisesBackIntoThePool()
        {
            EnterLevel();
            // The jar's height is kept so the rise of the gold can be checked.
            float y = Find("GoldJar").transform.position.y;
            // The shot breaks the jar, which counts 1 gold and shows a pooled Gold object.
            Play("touch Shot GoldJar");
            Assert.Equal(1, GoldManager.Instance.NumberGold);
            Assert.Null(Find("GoldJar"));
            var gold = Find("Gold");
            Assert.True(gold.activeSelf);
            // Within 0.5 s the gold rises to half a unit above the jar and turns inactive,
            // returning to the pool. For a jar at y = 2, the gold ends at 2.5.
            Play("wait 0.5");
            Assert.False(gold.activeSelf);
            Assert.Equal(y + 0.5f, gold.transform.position.y, 3);
        }

        [Fact]
        public void HitsCostLivesWithOneSecondProtectionAndTheThirdLoses()
        {
            EnterLevel();
            // A trap takes lives from 3 to 2 and turns on the Protect shield, and an enemy touched
            // while it is on costs nothing.
            Play("touch Player Trap");
            Assert.Equal(2, LifeManager.Instance.NumberLife);
            Assert.True(Find("Protect").activeSelf);
            Play("touch Player Enemy");
            Assert.Equal(2, LifeManager.Instance.NumberLife);

            Play("wait 1");
            Assert.False(Find("Protect").activeSelf);
            // With the shield gone, two more trap hits one second apart take lives from 2 to 1 to
            // 0. The third loss opens the lose popup, hides the player's renderer and disables the
            // player.
            Play("touch Player Trap", "wait 1", "touch Player Trap");
            Assert.True(Find("PopupLose").activeInHierarchy);
            Assert.False(Find("Player").GetComponent<Renderer>().enabled);
            Assert.Contains("Player: Disable", Host.Printed);
        }

        [Fact]
        public void OutZoneKillsAtOnceAndDeathRunsOnce()
        {
            EnterLevel();
            // The out zone kills at once. The second Out and the later Trap are ignored, so the
            // game-over sound and the disable are printed once each.
            var lines = Play("touch Player Out", "touch Player Out", "wait 1", "touch Player Trap");
            Assert.Single(lines, "sound: game_over");
            Assert.Single(lines, "Player: Disable");
            Assert.False(Find("Controller").activeSelf);
        }

        [Fact]
        public void LosePopupShowsTheInterstitialLaterAndReplaysOrGoesToMenu()
        {
            EnterLevel();
            // Losing stops the game music, and the interstitial comes between 1.5 s and 1.65 s
            // afterwards.
            var lines = Play("touch Player Out");
            Assert.Contains("music stopped: main_game", lines);
            Assert.DoesNotContain("ad: ShowInterstitial", lines);
            Assert.DoesNotContain("ad: ShowInterstitial", Play("wait 1.5"));
            Assert.Contains("ad: ShowInterstitial", Play("wait 0.15"));

            // Replay reloads the level, and after another loss Menu loads the menu scene.
            Assert.Contains("scene loaded: MainGame", Play("send PopupLose OnClickReplay"));
            Play("touch Player Out");
            Assert.Contains("scene loaded: MenuScene", Play("send PopupLose OnClickMenu"));
        }

        [Fact]
        public void EnemiesWakeOnTouchAndDieByStompScoringLater()
        {
            EnterLevel();
            // The enemy's controller stays off until the Touch object hits EnemyTouch.
            var controller = Find("Enemy").GetComponent<CorgiController>();
            Assert.False(controller.enabled);
            Play("touch Touch EnemyTouch");
            Assert.True(controller.enabled);

            // A stomp bounces the player with a jump and stops the enemy. Within 0.1 s it flattens
            // the enemy to a y scale of 0.2, but the 10 points come and the enemy is destroyed
            // only 0.3 s later.
            var lines = Play("touch Player Head", "wait 0.1");
            Assert.Contains("InputManager: JumpDown", lines);
            Assert.False(controller.enabled);
            Assert.Equal(0.2f, Find("Enemy").transform.localScale.y, 2);
            Assert.Equal(0, ScoreManager.Instance.NumberScore);
            Play("wait 0.3");
            Assert.Equal(10, ScoreManager.Instance.NumberScore);
            Assert.Null(Find("Enemy"));

            // With Enemy gone, Head now finds PathEnemy's head, and its 10 points come within 0.4
            // s, making 20.
            Play("touch Player Head", "wait 0.4");
            Assert.Equal(20, ScoreManager.Instance.NumberScore);
            Assert.Null(Find("PathEnemy"));
        }

        [Fact]
        public void ShotKillsAnEnemyByBodyOrHeadAndTheOutZoneRemovesOne()
        {
            EnterLevel();
            // A shot on the body or on the head kills at once, at 10 points each.
            Assert.Contains("sound: enemy_die", Play("touch Shot Enemy"));
            Assert.Null(Find("Enemy"));
            Play("touch Shot Head");
            Assert.Null(Find("PathEnemy"));
            Assert.Equal(20, ScoreManager.Instance.NumberScore);

            // After Replay resets the score to 0, the out zone destroys the enemy without scoring.
            Play("touch Player Out", "send PopupLose OnClickReplay", "touch Out Enemy");
            Assert.Null(Find("Enemy"));
            Assert.Equal(0, ScoreManager.Instance.NumberScore);
        }

        [Fact]
        public void GateMovesThePlayerToGateOutAndEnablesHimLater()
        {
            EnterLevel();
            // The gate disables the player. He is still at the origin 0.6 s later and at GateOut
            // by 0.7 s, and he is enabled again between 0.7 s and 0.8 s.
            Assert.Contains("Player: Disable", Play("touch Player Gate"));
            Play("wait 0.6");
            Assert.Equal(Vector3.zero, Find("Player").transform.position);
            Assert.DoesNotContain("Player: Enable", Play("wait 0.1"));
            Assert.Equal(Find("GateOut").transform.position, Find("Player").transform.position);
            Assert.Contains("Player: Enable", Play("wait 0.1"));
        }

        [Fact]
        public void FinishNeedsAllKeysThenVictoryUnlocksTheNextLevel()
        {
            EnterLevel();
            // Holding one of the two keys, Finish opens no victory popup even after a second.
            Play("touch Player Coin", "touch Player Key1", "touch Player Finish", "wait 1");
            Assert.False(Find("PopupVictory").activeInHierarchy);

            // With both keys, Finish plays its animation, and the popup appears between 0.6 s and
            // 0.7 s with coin and score totals, the victory sound and the next level unlocked.
            var lines = Play("touch Shot KeyJar", "touch Player Finish", "wait 0.6");
            Assert.Contains("Finish animation plays", lines);
            Assert.False(Find("PopupVictory").activeInHierarchy);
            lines = Play("wait 0.1");
            Assert.True(Find("PopupVictory").activeInHierarchy);
            Assert.Contains("Coins text: 1", lines);
            Assert.Contains("Score text: Score : 0", lines);
            Assert.Contains("sound: victory", lines);
            Assert.Equal(2, GameSharePref.GetMaxLevel());
            // Five effect lines are printed over the next 3 seconds.
            Assert.Equal(5, Play("wait 3").Count(l => l.EndsWith("effect plays")));

            // The three victory buttons reload the level, open the map and open the menu. The map
            // path goes back in through door 1.
            Assert.Contains("scene loaded: MainGame", Play("send PopupVictory OnClickReplay"));
            Win();
            Assert.Contains("scene loaded: MapScene", Play("send PopupVictory OnClickMap"));
            Play("send LevelDoor#1 OnClick");
            Win();
            Assert.Contains("scene loaded: MenuScene", Play("send PopupVictory OnClickMenu"));
        }

        [Fact]
        public void PassLevelStopsAtTwentySixAndGooglePlusComesOnFourLevelsOnly()
        {
            // PassLevel adds one level but stops at 26: from 25, two passes give 26.
            PlayerPrefs.SetInt("max_level", 25);
            GameSharePref.PassLevel();
            GameSharePref.PassLevel();
            Assert.Equal(26, GameSharePref.GetMaxLevel());

            EnterLevel();
            Win();
            // Where runs lazily, so the current level is set and the popup sent only while
            // Assert.Equal reads the sequence. Of levels 1 to 13, only 2, 5, 8 and 12 show Google
            // Plus.
            var levels = Enumerable.Range(1, 13).Where(level =>
            {
                GameSharePref.SetCurrentLevel(level);
                return Play("send PopupVictory ShowGPlus").Contains("ad: ShowGooglePlus");
            });
            Assert.Equal(new[] { 2, 5, 8, 12 }, levels);
        }

        [Fact]
        public void BrickPlatformExplodesAfterOneSecondAndComesBackAfterFour()
        {
            EnterLevel();
            var brick = Find("Brick").transform;
            // The brick is still at x = 14 after 0.9 s, explodes at 1 s and moves to 5000 on every
            // axis.
            Play("touch Player Brick", "wait 0.9");
            Assert.Equal(14, brick.position.x);
            Assert.Contains("[Explosion]Explosion1 animation plays", Play("wait 0.1"));
            Assert.Equal(Vector3.one * 5000, brick.position);
            // It is still away 3.9 s after the touch and is back at x = 14 by 4 s.
            Play("wait 2.9");
            Assert.Equal(5000, brick.position.x);
            Play("wait 0.1");
            Assert.Equal(14, brick.position.x);
        }

        [Fact]
        public void LeverShowsItsJumperOnTheFirstTouchOnly()
        {
            EnterLevel();
            Assert.False(Find("Jumper").activeSelf);
            // Two touches play the lever once and show its jumper.
            Assert.Single(Play("touch Player Lever", "touch Player Lever"), "Lever animation plays");
            Assert.True(Find("Jumper").activeSelf);
        }

        [Fact]
        public void CheckpointIsSavedOnceAndActionRespawnsThePlayerThere()
        {
            EnterLevel();
            var checkPoint = Find("CheckPoint").transform;
            // The first touch saves the checkpoint at x = 8. After the checkpoint is moved to 40,
            // a second touch leaves the saved spot unchanged, which the respawn at x = 8 proves.
            Play("touch Player CheckPoint");
            checkPoint.position = new Vector3(40, 0, 0);
            Play("touch Player CheckPoint", "touch Player Gate", "wait 1");
            Assert.Equal(30, Find("Player").transform.position.x);

            // Action moves the player back to the saved point and re-enables him after the most
            // recent disable.
            Play("send CheckPointManager Action", "wait 0.1");
            Assert.Equal(new Vector3(8, 0, 0), Find("Player").transform.position);
            Assert.Contains("Player: Enable", Host.Printed.Skip(Host.Printed.LastIndexOf("Player: Disable")));
        }

        [Fact]
        public void AmmoCountsUpAndDownAndStaysAtZero()
        {
            EnterLevel();
            Play("touch Player Ammo");
            Assert.True(BulletManager.Instance.ActiveGun);
            // One ammo pickup gives one bullet. Using it shows x0 and turns the gun off.
            Assert.Contains("BulletText text: x0", Play("send BulletManager UpdateNumberBullet"));
            Assert.False(BulletManager.Instance.ActiveGun);
            // A further use keeps the count at 0 and prints 0 without the x.
            Assert.Contains("BulletText text: 0", Play("send BulletManager UpdateNumberBullet"));
            Assert.Equal(0, BulletManager.Instance.NumberBullet);
        }

        [Fact]
        public void ExplosionReturnsToThePoolAndIsReused()
        {
            EnterLevel();
            // The jar's explosion is active at 0.4 s and inactive by 0.5 s, so it has returned to
            // the pool.
            Play("touch Shot GoldJar", "wait 0.4");
            var explosion = Find("[Explosion]Explosion1");
            Assert.True(explosion.activeSelf);
            Play("wait 0.1");
            Assert.False(explosion.activeSelf);

            // The next shot reuses the same object at the new jar's x = 5, and only one such
            // explosion ever exists.
            Play("touch Shot KeyJar");
            Assert.True(explosion.activeSelf);
            Assert.Equal(5, explosion.transform.position.x);
            Assert.Single(Host.Objects, g => g.name == "[Explosion]Explosion1");
        }

        [Fact]
        public void RotateTurnsEachFrameAndTrapFlipsNegateScale()
        {
            EnterLevel();
            var rotor = Find("Rotor").transform;
            float z = rotor.localRotation.eulerAngles.z;
            Play("wait 0.2");
            // The rotor turns by 100 degrees a second in the negative direction, so 0.2 s takes 20
            // degrees off z.
            Assert.Equal(z - 20, rotor.localRotation.eulerAngles.z, 3);

            // Each flip negates one axis of the scale, so flipping x twice brings it back to 1.
            Play("send Trap FlipFaceX", "send Trap FlipFaceY");
            Assert.Equal(new Vector3(-1, -1, 1), Find("Trap").transform.localScale);
            Play("send Trap FlipFaceX");
            Assert.Equal(new Vector3(1, -1, 1), Find("Trap").transform.localScale);
        }

        [Fact]
        public void SceneSingletonIsFoundAgainAfterASceneLoad()
        {
            var menu = MenuScene.Instance;
            Play("send Play OnClick", "send MapManager OnClickExit");
            // Leaving the menu destroys its old instance, which Unity then compares as false.
            // Instance finds the menu loaded afterwards, and Escape shows its box.
            Assert.False(menu);
            Assert.NotSame(menu, MenuScene.Instance);
            Play("key Escape");
            Assert.True(MenuScene.Instance.box.activeSelf);
        }
    }
}
