/*
 * Runs one level scene: it loads the level's objects, player, NPCs and quests from Resources, then
 * drives a timed day schedule until the player wins, fails or runs out of time. Level progress is
 * kept in static fields, so it survives scene loads. Other components find the instance through
 * Instance(), which looks it up by tag, and they listen to its events for schedule changes,
 * deaths, body counts and pause. Every ending calls isGameInProgress = false, which stops the
 * clock and blocks later endings. The game-over paths show the game-over pause screen after a
 * delay. Passing a level saves progress and goes on to the next level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System;
using UnityEngine.Analytics;

public class GameController : MonoBehaviour
{
    private const int SENPAI_ID = 12;
    public const int levelsQuantity = 9;
 
    public enum DaySchedule
    {
        beforeLessons = 0,
        lessons,
        afterLessons,
        timeGoHome,
        dayEnd
    };

    public event Action<DaySchedule> OnDayScheduleChanged;
    public event Action<NpcController> OnNpcDied;
    public event Action<int, int> OnBodyCountChanged;
    public event Action<bool> OnPause;

	private static int levelIndex;
    /// <summary>
    /// The setter records every nonzero value in lastPlayedLevel before clamping. Setting 10 stores
    /// lastPlayedLevel = 10 but levelIndex = 9, and setting 0 leaves lastPlayedLevel unchanged.
    /// </summary>
    public static int LevelIndex
    {
        get
        {
            return levelIndex;
        }

        set
        {
            if (value != 0)
            {
                lastPlayedLevel = value;
            }
			levelIndex = value > levelsQuantity ? levelsQuantity : value;
        }
    }

    public static int lastPlayedLevel;
    /// <summary>
    /// Uses the last level played if there is one. Otherwise it uses the level after the highest
    /// passed, capped at levelsQuantity: with 4 passed it returns 5, and with 9 passed it stays 9.
    /// </summary>
    public static int LevelToContinue
    {
        get
        {
            return lastPlayedLevel != 0 
                    ? lastPlayedLevel 
					: Account.LevelsPassed + 1 > levelsQuantity ? levelsQuantity : Account.LevelsPassed + 1;
        }
    }

    public LevelMeta levelMeta;

    public static bool IsGameStarted { get; set; }
    public int[] dayScheduleDurations;

    public float timeSinceDayStart;
    public float dayDuration;
    public bool isGameInProgress = false;
    public ConditionsController conditionsController;

    public List<int> witnessIds = new List<int>();

    private DaySchedule daySchedule;

    /// <summary>
    /// Searches by tag on every call and caches nothing, so it fails when no object tagged
    /// GameController exists.
    /// </summary>
    public static GameController Instance()
    {
        return GameObject.FindWithTag("GameController").GetComponent<GameController>();
    }

    static float prevTimeScale = 1;

	// Use this for initialization
	void Start()
    {
        try 
        {
            // Time scale is reset here because it is static and may still be 0 from a pause in the
            // previous scene.
            Time.timeScale = prevTimeScale = 1;
            LoadLevelObjects();
            LoadPlayer();
            LoadNPCs();
            // LoadQuests must run after LoadNPCs, because it reads levelMeta, which LoadNPCs
            // deserializes.
            LoadQuests();
            // Works on a copy of the saved witness list; LevelPassed writes it back only on
            // non-nightmare levels.
            witnessIds = new List<int>();
            foreach (int i in Account.WitnessIds)
            {
                witnessIds.Add(i);
            }

            // Index 0 is the menu, so no schedule, clock or opening cut scene is started there.
            if (LevelIndex != 0)
            {
                foreach (int val in dayScheduleDurations)
                    dayDuration += val;

                isGameInProgress = true;
                StartCoroutine(UpdateSchedule());

                // Cut scene 1 pauses the game; HideCutScene resumes it when the screen closes.
                ShowCutScene(levelIndex, 1, HideCutScene);
            }

            AdsController.ShowAds();
        } 
        catch (Exception e)
        {
            Analytics.CustomEvent("Exception in GameController.Start()", new System.Collections.Generic.Dictionary<string, object> 
                                                                            { {e.ToString(), e.StackTrace} });
            Debug.Log(e);
        }
	}

    void Update()
    {
        // Time.deltaTime is scaled by Time.timeScale, so the clock stops while the game is paused.
        if (isGameInProgress)
            timeSinceDayStart += Time.deltaTime;
    }

    public void PauseGame(bool isPaused)
    {
        // Saves the current scale only when pausing from a nonzero scale. Pausing twice therefore
        // keeps 1 rather than 0, and unpausing restores 1.
        prevTimeScale = isPaused && Time.timeScale != 0 ? Time.timeScale : prevTimeScale;
        Time.timeScale =  isPaused ? 0 : prevTimeScale;
        ShowCursor(isPaused);
        if (OnPause != null)
            OnPause(isPaused);        
    }

    public DaySchedule GetShedule()
    {
        return daySchedule;
    }

    void SetSchedule(DaySchedule value)
    {
        Debug.Log("Set:" + value);
        daySchedule = value;
        if (OnDayScheduleChanged != null)
            OnDayScheduleChanged(daySchedule);
    }

    public IEnumerator UpdateSchedule()
    {
		// When the loop finishes after the player has already failed, DayEnd does nothing, because
		// of its isGameInProgress guard.
		if (isGameInProgress)
		{
			SetSchedule(DaySchedule.beforeLessons);

			// Waits the duration listed for each phase, then moves to the next; reaching dayEnd
			// ends the day. dayScheduleDurations needs one entry per phase before dayEnd.
			while (daySchedule < DaySchedule.dayEnd)
			{
				// WaitForSeconds uses scaled time, so pausing lengthens the phase. With durations
				// {60,120,60,30}, dayEnd comes after 270 unpaused seconds, which is also the value
				// of dayDuration.
				yield return new WaitForSeconds(dayScheduleDurations[(int)daySchedule]);
				SetSchedule(daySchedule + 1);
			}
			DayEnd();
		}        
    }

    void DayEnd()
    {
        // The guard lets only the first ending take effect and blocks the others.
        if (isGameInProgress)
        {
            isGameInProgress = false;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().characterSound.PlayLevelFailed();
			GameObject.FindWithTag("Player").GetComponent<PlayerController>().IsInputEnabled = false;
            ScreenController.Instance().ShowDialogLabel(I18n.GetString("ui.dialog.day_end"));

            // The game-over pause screen appears only after the delay, so the dialog label stays
            // visible until then.
            StartCoroutine(Actions.DelayCall(() =>
                {
                    OnRestrartDay();
                }, 3));
            HUD.Instance().joystick.Reset();

            GameAnalytics.LogOnGameOverTimeOver();
        }
    }

    /// <summary>
    /// Same failure sequence as DayEnd, but with the caught dialog and its own analytics event.
    /// </summary>
    public void CaughtByTeacher()
    {
        if (isGameInProgress)
        {
            isGameInProgress = false;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().characterSound.PlayLevelFailed();
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().IsInputEnabled = false;
            ScreenController.Instance().ShowDialogLabel(I18n.GetString("ui.dialog.kills_busted"));

            StartCoroutine(Actions.DelayCall(() =>
            {
                OnRestrartDay();
            }, 3));
            HUD.Instance().joystick.Reset();

            GameAnalytics.LogOnGameOverTeacherCaught();
        }
    }

    public void SenpaiScared()
    {
        if (isGameInProgress)
        {
            isGameInProgress = false;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().characterSound.PlayLevelFailed();
            // Unlike the other failure paths, this one also stops any drag the player is doing.
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().StopDragOnDeath();
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().IsInputEnabled = false;
            ScreenController.Instance().ShowDialogLabel(I18n.GetString("ui.dialog.senpai_scared"));

            StartCoroutine(Actions.DelayCall(() =>
            {
                OnRestrartDay();
            }, 3));
            HUD.Instance().joystick.Reset();

            GameAnalytics.LogOnGameOverScaredLove();
        }
    }

	/// <summary>
	/// There is no isGameInProgress guard, so this runs even after a failure has already ended the
	/// game.
	/// </summary>
	public void LevelPassed(float delay)
	{
		isGameInProgress = false;
        // LevelsPassed only ever rises; replaying an earlier level does not lower it.
        if (LevelIndex > Account.LevelsPassed)
        {
            Account.LevelsPassed = LevelIndex;
        }
        if (!IsNightmare())
        {
            Account.WitnessIds = new List<int>();
            foreach (int i in witnessIds)
            {
                Account.WitnessIds.Add(i);
            }
        }
		Account.GiveRewardForPassedLevel(LevelIndex);
        Achievements.UnlockLevelPassed(LevelIndex);
		// After the delay, cut scene 2 is shown and LoadNextLevel runs when it closes.
		StartCoroutine(Actions.DelayCall(() =>
			{
	            ShowCutScene(LevelIndex, 2, LoadNextLevel);
			}, delay));

		GameAnalytics.LogOnGameOverSuccess();
	}

    /// <summary>
    /// Even indices count as nightmare levels, for example 2 and 4; index 0 matches as well.
    /// </summary>
    public static bool IsNightmare()
    {
        return levelIndex % 2 == 0;
    }

    void OnRestrartDay()
    {
        HUD.Instance().ShowPauseScreenGameOver();
    }
        
    /// <summary>
    /// Listeners are told first, then the dead count rises and hidden bodies are recounted, so
    /// OnBodyCountChanged reports the new total.
    /// </summary>
    public void NotifyNpcDied(NpcController npcController)
    {
        if (OnNpcDied != null)
            OnNpcDied(npcController);
        DeadNpcCount++;
        UpdateNotHiddenBodyCount();

        CheckAchievementSmokingKills(npcController);
    }

    /// <summary>
    /// Unlocks the achievement when the victim was sitting on a bench using the smoke animation.
    /// </summary>
    private void CheckAchievementSmokingKills(NpcController obj)
    {
        if (obj != null && obj.currenUsableObjectByNPC != null)
        {
            UsableTalkBench bench = obj.currenUsableObjectByNPC.GetComponent<UsableTalkBench>();
            if (bench != null && bench.sitAnimationType == UsableTalkBench.SitAnimationType.smoke)
            {
                Achievements.UnlockSmokingKills();
            }
        }
    }

	/// <summary>
	/// IsGameStarted is based on the scene loaded before this call. The loading coroutine runs on
	/// the loading screen's MonoBehaviour, because this static method has no component to run it
	/// on.
	/// </summary>
	public static void LoadLevel(int index)
	{
        Debug.Log("******************");
        Debug.Log("LevelIndex=" + LevelIndex);
        Debug.Log("lastPlayedLevel=" + lastPlayedLevel);
        IsGameStarted = Application.loadedLevel == 1 && lastPlayedLevel <= levelsQuantity;
        ScreenController.Instance().ShowLoadingScreen().GetComponent<MonoBehaviour>().StartCoroutine(LoadALevel(index));
		if (index != 0)
		{
			GameAnalytics.LogOnGameStart();
		}
	}

    // Async Scene loading
    public static AsyncOperation loadingOperation;

    private static IEnumerator LoadALevel(int index)
    {
        loadingOperation = Application.LoadLevelAsync(index);
        yield return loadingOperation;
    }

    void LoadPlayer()
    {
        GameObject player = Instantiate(Resources.Load("Player") as GameObject);
        GameObject spawnPosition = GameObject.FindWithTag("PlayerSpawnPosition");
        
        player.transform.position = spawnPosition.transform.position;
        player.transform.rotation = spawnPosition.transform.rotation;
    }

    void LoadNPCs()
    {
        // With LevelIndex 3 this loads "Levels/level3", an XML text asset that is deserialized
        // into LevelMeta.
        TextAsset asset = (TextAsset)Resources.Load(string.Format("Levels/level{0}", LevelIndex), typeof(TextAsset));

        StringReader reader = new StringReader(asset.text);
        XmlSerializer serializer = new XmlSerializer(typeof(LevelMeta));
        levelMeta = (LevelMeta)serializer.Deserialize(reader);

        foreach (NpcMeta meta in levelMeta.npcs)
        {
            NpcController.SpawnNpc(meta);
        }
    }

    void LoadQuests()
    {
        foreach (GameObject go in Resources.LoadAll<GameObject>(string.Format("Quests/Level{0}", LevelIndex)))
        {
            Instantiate(go);
        }
        // Uses the quest object instantiated above that carries the Quests tag.
        conditionsController = GameObject.FindWithTag("Quests").GetComponent<ConditionsController>();
        if (conditionsController != null)
        {
            conditionsController.Init(this, levelMeta.levelGoalTitle, I18n.GetString(levelMeta.levelGoalInfo));
        }
    }

	void LoadLevelObjects()
    {
        foreach (GameObject go in Resources.LoadAll<GameObject>(string.Format("LevelObjects/Level{0}", LevelIndex)))
        {
            GameObject o = Instantiate(go);
            // Unity adds "(Clone)" to instantiated names. Removing it brings back the prefab name,
            // so "Door(Clone)" becomes "Door".
            o.name = o.name.Substring(0, o.name.LastIndexOf("(Clone)"));
        }

        string platform = "Mobile";
        // The format puts the platform first, so with LevelIndex 3 the path is "Mobile/Level3/".
        foreach (GameObject go in Resources.LoadAll<GameObject>(string.Format("{1}/Level{0}/", LevelIndex, platform)))
        {
            GameObject o = Instantiate(go);
            o.name = o.name.Substring(0, o.name.LastIndexOf("(Clone)"));
        }
    }

    public int HiddenBodies { get; set; }

    public int DeadNpcCount { get; set; }

    /// <summary>
    /// Rebuilds the hidden total from every grave on each call instead of keeping a running count,
    /// then reports it as (hidden, dead).
    /// </summary>
    public void UpdateNotHiddenBodyCount()
    {
        GameObject[] graves = GameObject.FindGameObjectsWithTag("Grave");
        HiddenBodies = 0;
        foreach (GameObject grave in graves)
        {
            HiddenBodies += grave.GetComponent<Grave>().GetBodyCount();
        }

        if (OnBodyCountChanged != null)
        {
            OnBodyCountChanged(HiddenBodies, DeadNpcCount);
        }
    }

    #region
    public static void OpenFacebook()
    {
        Application.OpenURL("https://www.facebook.com/EvleRa");
    }
    public static void OpenTwitter()
    {
        Application.OpenURL("https://twitter.com/EvleRa");
    }
    public static void OpenYoutube()
    {
        Application.OpenURL("https://www.youtube.com/channel/UC0000000000000000000000");
    }

    /// <summary>
    /// With level 3 and id 1 the screen path is "Screens/CutScenes/CutScene-3-1"; the action runs
    /// when that screen closes.
    /// </summary>
    private void ShowCutScene(int level, int id, Action action)
    {
        Instance().PauseGame(true);
        HUD.Instance().EnableHUDForPause(false);
        ScreenController.Instance().LoadScreen(
            string.Format("Screens/CutScenes/CutScene-{0}-{1}", level, id))
            .GetComponent<CutSceneScreen>().OnCloseScreen += action;
    }

    public void HideCutScene()
    {
        GameController.Instance().PauseGame(false);
        HUD.Instance().EnableHUDForPause(true);
    }

    #endregion

    public static void LoadMainMenu()
    {            
        ShowCursor(true);
        // LevelIndex = 0 leaves lastPlayedLevel unchanged, so LevelToContinue still points at the
        // level that was just reached.
        LevelIndex = 0;
        LoadLevel(0);
        SoundController.Instance.SetMood(SoundController.SoundMood.storyTellingTheme);
    }

    public static void ShowCursor(bool value)
    {
    }

    /// <summary>
    /// The increment sets lastPlayedLevel to the next level before LoadMainMenu resets LevelIndex
    /// to 0 and loads scene 0.
    /// </summary>
    public static void LoadNextLevel()
    {
        LevelIndex++;
        LoadMainMenu();
    }
}
