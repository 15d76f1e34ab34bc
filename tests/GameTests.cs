/*
 * Runs the game's controllers end to end under xunit, reading results back through tags, component
 * fields and recorded event lists. A static constructor fixes the player's settings, installs the
 * scene builder and boots scene 0 once. Each test then calls Play to load a level, advance
 * simulated time and, unless asked not to, dismiss the opening cut scene. All tests share static
 * state (Account values, GameController's level index, recorded ads, analytics and social
 * reports), so parallel runs are disabled for the assembly and most counters are compared against
 * a snapshot taken before acting.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, through the game's own code as the example's host joins it: scene 0 boots once, with
/// the player's saved settings, and each test then loads the level it plays.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Runs once, before the first test. The Account values are set before scene 0 loads so the
    /// boot reads them. SceneBuilder is installed before LoadLevelAsync, and Scenes.Run(1) then
    /// advances one second of simulated time so the boot has finished before any test starts.
    /// </summary>
    static GameTests()
    {
        Account.Language = SystemLanguage.English;
        Account.Visual_Settings = Account.VisualSettings.Beautiful;
        Account.Volume = 0.5f;
        Engine.SceneBuilder = Scenes.Build;
        Application.LoadLevelAsync(0);
        Scenes.Run(1);
    }

    /// <summary>
    /// LevelIndex is set before LoadLevel, and 0.5 s of simulated time lets the level load. With
    /// closeCutScene false, the opening cut scene stays up and the level stays paused, as the
    /// StartDay and SchoolDay tests rely on.
    /// </summary>
    static GameController Play(int level, bool closeCutScene = true)
    {
        GameController.LevelIndex = level;
        GameController.LoadLevel(level);
        Scenes.Run(0.5f);
        if (closeCutScene)
            Scenes.CloseCutScene();
        return GameController.Instance();
    }

    static string Label()
    {
        // Reads the text of the single dialog label, which the game-over and day-end tests use to
        // tell which ending won.
        return GameObject.FindWithTag("DialogLabel").GetComponent<Text>().text;
    }

    [Fact]
    public void Boot_KeepsOneSoundController_AppliesAndFollowsSettings_SetsUpBillingAndMusic()
    {
        // Quality level 4 and volume 0.5 come from the Beautiful preset and 0.5 volume set in the
        // static constructor.
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(new[] { "coins_1", "coins_2", "coins_3" }, IAPAndroid.inventory.Select(s => s.productId));
        SoundController sound = SoundController.Instance;
        GameController.LoadMainMenu();
        Scenes.Run(0.5f);

        // The settings are changed after the menu has loaded, so these asserts show they apply at
        // once: Good maps to quality level 3, and locking the frame rate targets 60.
        Account.Visual_Settings = Account.VisualSettings.Good;
        Account.Volume = 0.25f;
        Account.IsFpsLocked = true;
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.Equal(60, Application.targetFrameRate);
        // The controller captured before the menu load is still the instance afterwards, so
        // loading a scene keeps a single SoundController.
        Assert.Same(sound, SoundController.Instance);
        float cutOff;
        Assert.True(sound.audioMixer.GetFloat("CutOffFreq", out cutOff));
        Assert.Equal(2000, cutOff);
        Assert.True(sound.source.isPlaying && sound.source.loop);
        Assert.Same(sound.moodClips[(int)SoundController.SoundMood.storyTellingTheme], sound.source.clip);
    }

    [Fact]
    public void StartDay_SpawnsLevel_PausesForOpeningCutScene_ShowsAds()
    {
        // The saved witness list is copied into the game (checked by the witnessIds assert below),
        // and the ads count is snapshotted because it grows across tests.
        Account.WitnessIds = new List<int> { 7 };
        Account.IsAdsEnabled = true;
        int ads = Advertisement.shown;
        GameController game = Play(1, false);

        Assert.Equal(new Vector3(2, 0, 5), GameObject.FindWithTag("Player").transform.position);
        Assert.Single(GameObject.FindGameObjectsWithTag("Target"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Teacher"));
        Assert.Equal("Get rid of the class president before the day ends.", game.conditionsController.goalInfo);
        Assert.Equal(new[] { 7 }, game.witnessIds);
        Assert.Equal(16, game.dayDuration);
        // The open cut scene holds time at scale 0 and hides the joystick; closing it restores
        // scale 1 and shows the joystick.
        Assert.Equal(0, Time.timeScale);
        Assert.False(HUD.Instance().joystick.gameObject.activeSelf);
        Assert.Equal(ads + 1, Advertisement.shown);
        Scenes.CloseCutScene();
        Assert.Equal(1, Time.timeScale);
        Assert.True(HUD.Instance().joystick.gameObject.activeSelf);
    }

    [Fact]
    public void StartDay_OnTheMenu_HasNoDay_AndNoAdsOnceBoughtOff()
    {
        // Ads are re-enabled right after the load, because only the load itself must see them off.
        Account.IsAdsEnabled = false;
        int ads = Advertisement.shown;
        GameController game = Play(0, false);
        Account.IsAdsEnabled = true;

        // Level 0 is the menu: no day runs and no cut scene is spawned.
        Assert.False(game.isGameInProgress);
        Assert.Null(GameObject.FindWithTag("CutScene"));
        Assert.Equal(ads, Advertisement.shown);
    }

    [Fact]
    public void SchoolDay_RunsTheScheduleInGameTime_AndEndsTheDay()
    {
        // The cut scene is left open, so 20 s of simulated time, more than the 16 s day, raises no
        // phase and leaves the day timer unchanged while time scale is 0.
        GameController game = Play(1, false);
        List<GameController.DaySchedule> phases = new List<GameController.DaySchedule>();
        game.OnDayScheduleChanged += phases.Add;
        float counted = game.timeSinceDayStart;
        Scenes.Run(20);
        Assert.Empty(phases);
        Assert.Equal(counted, game.timeSinceDayStart);

        Scenes.CloseCutScene();
        // Once the cut scene is closed, 17 s passes the 16 s day, so all four phases fire in order
        // and the day ends with the out-of-time message.
        Scenes.Run(17);
        Assert.Equal(new[] { GameController.DaySchedule.lessons, GameController.DaySchedule.afterLessons,
                             GameController.DaySchedule.timeGoHome, GameController.DaySchedule.dayEnd }, phases);
        Assert.False(game.isGameInProgress);
        Assert.Equal("The school day is over: you ran out of time.", Label());
    }

    [Fact]
    public void Pause_StopsTime_AndResumesAtTheSavedScale_EvenWhenPausedTwice()
    {
        GameController game = Play(1);
        List<bool> pauses = new List<bool>();
        game.OnPause += pauses.Add;
        // The scale in force when pausing (0.5) is what resuming restores. The second
        // PauseGame(true) must not overwrite it with 0, yet it still raises OnPause, giving true,
        // true, false.
        Time.timeScale = 0.5f;
        game.PauseGame(true);
        game.PauseGame(true);
        Assert.Equal(0, Time.timeScale);
        game.PauseGame(false);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(new[] { true, true, false }, pauses);
    }

    [Fact]
    public void FailedDay_OnlyTheFirstEndingCounts_GameOverScreenAfterThreeSeconds()
    {
        GameController game = Play(1);
        Joystick joystick = HUD.Instance().joystick;
        // The stick is pushed off centre so the assert below can show a failed ending resets it to
        // zero.
        joystick.stick = new Vector3(1, 0, 0);
        int endings = Analytics.events.Count(e => e.name.StartsWith("Android_GameOver"));
        // Two endings in a row: only the teacher catch counts, so there is one label with its text
        // and one new game-over event.
        game.CaughtByTeacher();
        game.SenpaiScared();

        GameObject player = GameObject.FindWithTag("Player");
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
        Assert.False(player.GetComponent<PlayerController>().IsInputEnabled);
        Assert.Equal("A teacher caught you.", Label());
        Assert.Single(GameObject.FindGameObjectsWithTag("DialogLabel"));
        Assert.Equal(Vector3.zero, joystick.stick);
        Assert.Equal(endings + 1, Analytics.events.Count(e => e.name.StartsWith("Android_GameOver")));
        Assert.Equal("Android_GameOverTeacherCaught", Analytics.events.Last().name);
        // The game-over screen is still absent at 2.5 s and present by 3 s.
        Scenes.Run(2.5f);
        Assert.Null(GameObject.FindWithTag("PauseScreenGameOver"));
        Scenes.Run(0.5f);
        Assert.NotNull(GameObject.FindWithTag("PauseScreenGameOver"));
    }

    [Fact]
    public void LevelPassed_WhenTheTargetDies_RewardsAndGoesBackToTheMenuForTheNextLevel()
    {
        // Passing level 3 from 0 sets LevelsPassed to 3 and adds 300 coins. It reports the
        // level_passed_3 achievement at 100, and no cut scene appears at once. After 3 s a cut
        // scene must be closed, then the menu loads with level 4 to continue.
        Account.LevelsPassed = 0;
        int coins = Account.Coins;
        Play(3);
        GameObject.FindWithTag("Target").GetComponent<NpcController>().Die();

        Assert.Equal(3, Account.LevelsPassed);
        Assert.Equal(coins + 300, Account.Coins);
        Assert.Equal(("level_passed_3", 100.0), Social.reported.Last());
        Assert.Equal("Android_GameOverSuccess", Analytics.events.Last().name);
        Assert.Null(GameObject.FindWithTag("CutScene"));
        Scenes.Run(3);
        Scenes.CloseCutScene();
        Scenes.Run(0.5f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(0, GameController.LevelIndex);
        Assert.Equal(4, GameController.LevelToContinue);
    }

    [Fact]
    public void LevelPassed_ProgressNeverDrops_WitnessesKeptOnOddLevelsOnly()
    {
        // Passing level 2 with 5 already passed leaves 5, and a witness added on level 2 is not
        // saved. On level 3 the game starts from the saved [1], so adding 9 saves [1, 9].
        Account.LevelsPassed = 5;
        Account.WitnessIds = new List<int> { 1 };
        GameController game = Play(2);
        game.witnessIds.Add(9);
        game.LevelPassed(0);
        Assert.Equal(5, Account.LevelsPassed);
        Assert.Equal(new[] { 1 }, Account.WitnessIds);

        game = Play(3);
        game.witnessIds.Add(9);
        game.LevelPassed(0);
        Assert.Equal(new[] { 1, 9 }, Account.WitnessIds);
    }

    [Fact]
    public void Deaths_AreCountedAndRecounted_AKillAtASmokingBenchUnlocksItsAchievement()
    {
        GameController game = Play(1);
        List<string> seen = new List<string>();
        // The NPC's death event comes before the body count, which arrives as hidden/dead.
        game.OnNpcDied += npc => seen.Add(npc.tag);
        game.OnBodyCountChanged += (hidden, dead) => seen.Add(hidden + "/" + dead);
        // A new bench has a sit animation other than smoke, so the student dying there reports no
        // smoking kill. After switching to smoke, the teacher's death reports exactly one.
        GameObject bench = new GameObject("Bench");
        UsableTalkBench talkBench = bench.AddComponent<UsableTalkBench>();
        int smokingKills = Social.reported.Count(r => r.id == "smoking_kills");

        NpcController student = GameObject.FindWithTag("NPC").GetComponent<NpcController>();
        student.currenUsableObjectByNPC = bench;
        student.Die();
        Assert.Equal(smokingKills, Social.reported.Count(r => r.id == "smoking_kills"));
        talkBench.sitAnimationType = UsableTalkBench.SitAnimationType.smoke;
        NpcController teacher = GameObject.FindWithTag("Teacher").GetComponent<NpcController>();
        teacher.currenUsableObjectByNPC = bench;
        teacher.Die();

        Assert.Equal(new[] { "NPC", "0/1", "Teacher", "0/2" }, seen);
        Assert.Equal(2, game.DeadNpcCount);
        Assert.Equal(smokingKills + 1, Social.reported.Count(r => r.id == "smoking_kills"));
    }

    [Fact]
    public void Graves_HideDeadBodiesOnlyWhileClosed()
    {
        GameController game = Play(1);
        Grave grave = GameObject.FindWithTag("Grave").GetComponent<Grave>();
        GameObject detector = grave.detector.gameObject;
        Collider student = GameObject.FindWithTag("NPC").GetComponent<Collider>();
        Collider teacher = GameObject.FindWithTag("Teacher").GetComponent<Collider>();
        // The detector starts inactive. Each Use moves the grave to its next state, and state
        // holds three objects, one active at a time.
        Assert.False(detector.activeSelf);

        grave.Use();
        Assert.Equal(new[] { false, true, false }, grave.state.Select(s => s.activeSelf));
        grave.Use();
        Assert.Equal(new[] { false, false, true }, grave.state.Select(s => s.activeSelf));
        // The student enters alive, so it is not counted. The teacher dies before entering, so
        // exactly one body is hidden.
        detector.SendMessage("OnTriggerEnter", student);
        teacher.GetComponent<NpcController>().Die();
        detector.SendMessage("OnTriggerEnter", teacher);
        Assert.Equal(1, game.HiddenBodies);
        // A third Use drops the count to 0 and a fourth brings it back to 1, so hidden bodies
        // follow the grave's state, not only who is inside.
        grave.Use();
        Assert.Equal(0, game.HiddenBodies);
        grave.Use();
        Assert.Equal(1, game.HiddenBodies);
        detector.SendMessage("OnTriggerExit", teacher);
        Assert.Equal(0, game.HiddenBodies);
        // The student walked in alive, so carrying its body out lowers nothing.
        student.GetComponent<NpcController>().Die();
        detector.SendMessage("OnTriggerExit", student);
        Assert.Equal(0, game.HiddenBodies);
    }

    [Fact]
    public void LevelNavigation_LoadsLevelsThroughTheLoadingScreen()
    {
        GameController.LevelIndex = 5;
        GameController.LoadLevel(5);
        // The loading screen and the GameStart event, carrying the level index, appear at once.
        // The scene itself is loaded only after 0.5 s.
        Assert.NotNull(GameObject.FindWithTag("LoadingScreen"));
        Assert.Equal(("Android_GameStart", (object)5), (Analytics.events.Last().name, Analytics.events.Last().data["LevelIndex"]));
        Scenes.Run(0.5f);
        Assert.Equal(5, Application.loadedLevel);

        Scenes.CloseCutScene();
        // Leaving level 5 through LoadNextLevel returns to menu scene 0 and offers level 6 to
        // continue.
        GameController.LoadNextLevel();
        Scenes.Run(0.5f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(6, GameController.LevelToContinue);
    }

    [Fact]
    public void LevelIndex_IsClamped_RemembersTheLastPlayed_AndTellsNightmares()
    {
        // Setting 10 and then 0 still leaves 10 to continue, while reading LevelIndex after
        // setting 10 gives 9. Level 9 is not a nightmare and level 4 is.
        GameController.LevelIndex = 10;
        GameController.LevelIndex = 0;
        Assert.Equal(10, GameController.LevelToContinue);
        GameController.LevelIndex = 10;
        Assert.Equal(9, GameController.LevelIndex);
        Assert.False(GameController.IsNightmare());
        GameController.LevelIndex = 4;
        Assert.True(GameController.IsNightmare());

        // With no last played level, the level to continue is LevelsPassed plus one (3 gives 4),
        // held at 9 when 9 are passed.
        GameController.lastPlayedLevel = 0;
        Account.LevelsPassed = 3;
        Assert.Equal(4, GameController.LevelToContinue);
        Account.LevelsPassed = 9;
        Assert.Equal(9, GameController.LevelToContinue);
    }

    [Fact]
    public void SocialLinks_OpenTheirPages()
    {
        GameController.OpenFacebook();
        GameController.OpenTwitter();
        GameController.OpenYoutube();
        // Only the last three opened addresses are compared, since earlier tests may have opened
        // others.
        Assert.Equal(new[] { "https://www.facebook.com/EvleRa", "https://twitter.com/EvleRa", "https://www.youtube.com/channel/UC0000000000000000000000" },
                     Application.openedURLs.Skip(Application.openedURLs.Count - 3));
    }

    [Fact]
    public void Analytics_SendsEachEventToUnityWithThePrefixAndToFlurry()
    {
        GameAnalytics.LogOnAds(GameAnalytics.Location.PauseScreen);
        // The same event reaches Unity Analytics as Android_OnAds and FlurryAnalytics as OnAds,
        // both with the location under the key location.
        Assert.Equal(("Android_OnAds", (object)"PauseScreen"), (Analytics.events.Last().name, Analytics.events.Last().data["location"]));
        Assert.Equal(("OnAds", "PauseScreen"), (FlurryAnalytics.events.Last().name, FlurryAnalytics.events.Last().parameters["location"]));
    }

    [Fact]
    public void I18n_UsesThePlayersLanguage_ElseEnglish_ElseTheKey()
    {
        // The finally block puts English back so later tests read English text. The three asserts
        // show a Russian entry is used when present, the English text is used when the key has no
        // Russian entry, and an unknown key comes back as itself.
        Account.Language = SystemLanguage.Russian;
        try
        {
            Assert.Equal("Учитель тебя поймал.", I18n.GetString("ui.dialog.kills_busted"));
            Assert.Equal("Get rid of the rival in the library.", I18n.GetString("level.2.goal_info"));
            Assert.Equal("no.such.key", I18n.GetString("no.such.key"));
        }
        finally
        {
            Account.Language = SystemLanguage.English;
        }
    }

    [Fact]
    public void CoinPacks_UnpaidAddNothing_APaidPackAddsCoinsTurnsAdsOffAndShowsTheDialog()
    {
        Play(1);
        int coins = Account.Coins;
        // With paysForTests false the purchase does not go through: no coins are added and ads
        // stay on.
        IAPAndroid.BuyIAP("coins_2");
        Assert.Equal(coins, Account.Coins);
        Assert.True(Account.IsAdsEnabled);

        GoogleIAB.paysForTests = true;
        try
        {
            // The flag is reset in finally so a throwing purchase cannot leave payments on for
            // other tests.
            IAPAndroid.BuyIAP("coins_2");
        }
        finally
        {
            GoogleIAB.paysForTests = false;
        }
        // The paid coins_2 pack adds 300 coins, turns ads off and shows a dialog that OK closes.
        // Ads are then turned back on for later tests.
        Assert.Equal(coins + 300, Account.Coins);
        Assert.False(Account.IsAdsEnabled);
        DialogScreen dialog = GameObject.FindWithTag("DialogScreen").GetComponent<DialogScreen>();
        Assert.Equal("300 coins bought. Ads are off.", dialog.message);
        dialog.OnOkClick();
        Assert.Null(GameObject.FindWithTag("DialogScreen"));
        Account.IsAdsEnabled = true;
    }

    [Fact]
    public void HashIDs_HoldTheHashesOfTheScenesController()
    {
        Play(1);
        // HashIDs is the component on the GameController's object, and its fields equal
        // Animator.StringToHash of the state and parameter names.
        Assert.Same(GameController.Instance().GetComponent<HashIDs>(), HashIDs.Instance());
        Assert.Equal(Animator.StringToHash("Speed"), HashIDs.Instance().speedFloat);
        Assert.Equal(Animator.StringToHash("Normal State"), HashIDs.Instance().NormalState);
    }

    [Fact]
    public void IdleIndex_SetsZeroOrOne()
    {
        Animator animator = new Animator();
        HashSet<int> seen = new HashSet<int>();
        // IdleIndex picks its value at random, so 100 entries are expected to produce both 0 and 1
        // and nothing else. The set is sorted only for comparison.
        for (int i = 0; i < 100; i++)
        {
            new IdleIndex().OnStateEnter(animator, new AnimatorStateInfo(), 0);
            seen.Add(animator.GetInteger("IdleIndex"));
        }
        Assert.Equal(new[] { 0, 1 }, seen.OrderBy(i => i));
    }
}
