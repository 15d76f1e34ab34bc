/*
 * Sends gameplay and UI events to two analytics back ends at once: Unity Analytics through
 * CustomEvent and Flurry through logEvent. Each public method builds the same event twice, because
 * Unity takes object values while Flurry takes strings. Level and time data are read from
 * GameController when the method is called. The Flurry session is opened by the static
 * constructor, so it starts before the first event is sent.
 */
using Prime31;
using UnityEngine.Analytics;

public class GameAnalytics
{
    public enum Location
    {
        MainMenu,
        PauseScreen
    }

    /// <summary>
    /// Only the Unity event names get this prefix; Flurry names are sent bare, so LogOnAds reports
    /// "Android_OnAds" to Unity and "OnAds" to Flurry.
    /// </summary>
    private static string prefix = "Android_";

    /// <summary>
    /// C# runs a static constructor once, before the first static member is used, so the session is
    /// started before any Log method sends an event.
    /// </summary>
    static GameAnalytics()
    {
        FlurryAnalytics.startSession("YOUR_FLURRY_API_KEY", true);
    }

    /// <summary>
    /// The enum name goes to both back ends as the "location" value, for example "MainMenu" or
    /// "PauseScreen".
    /// </summary>
    public static void LogOnAds(Location l)
    {
        Analytics.CustomEvent(prefix + "OnAds", new System.Collections.Generic.Dictionary<string, object> { { "location", l.ToString() } });
        FlurryAnalytics.logEvent("OnAds", new System.Collections.Generic.Dictionary<string, string> { { "location", l.ToString() } });
    }

    public static void LogOnYoutube(Location l)
    {
        Analytics.CustomEvent(prefix + "OnYoutube", new System.Collections.Generic.Dictionary<string, object> { { "location", l.ToString() } });
        FlurryAnalytics.logEvent("OnYoutube", new System.Collections.Generic.Dictionary<string, string> { { "location", l.ToString() } });
    }

    public static void LogOnTwitter(Location l)
    {
        Analytics.CustomEvent(prefix + "OnTwitter", new System.Collections.Generic.Dictionary<string, object> { { "location", l.ToString() } });
        FlurryAnalytics.logEvent("OnTwitter", new System.Collections.Generic.Dictionary<string, string> { { "location", l.ToString() } });
    }

    public static void LogOnFacebook(Location l)
    {
        Analytics.CustomEvent(prefix + "OnFacebook", new System.Collections.Generic.Dictionary<string, object> { { "location", l.ToString() } });
        FlurryAnalytics.logEvent("OnFacebook", new System.Collections.Generic.Dictionary<string, string> { { "location", l.ToString() } });
    }

    /// <summary>
    /// Logs the static GameController.LevelIndex, not a scene index. Unity gets it as a number and
    /// Flurry gets it as text, for example 3 and "3".
    /// </summary>
    public static void LogOnGameStart()
    {
        Analytics.CustomEvent(prefix + "GameStart", new System.Collections.Generic.Dictionary<string, object> { { "LevelIndex", GameController.LevelIndex } });
        FlurryAnalytics.logEvent("GameStart", new System.Collections.Generic.Dictionary<string, string> { { "LevelIndex", GameController.LevelIndex.ToString() } });
    }

    /// <summary>
    /// "Time" is the current timeSinceDayStart, read through GameController.Instance(). That lookup
    /// goes by tag, so a GameController must be in the loaded scene or the call throws.
    /// </summary>
    public static void LogOnGameOverSuccess()
    {
        Analytics.CustomEvent(prefix + "GameOverSuccess", new System.Collections.Generic.Dictionary<string, object> { { "LevelIndex", GameController.LevelIndex }, { "Time", GameController.Instance().timeSinceDayStart } });
        FlurryAnalytics.logEvent("GameOverSuccess", new System.Collections.Generic.Dictionary<string, string> { { "LevelIndex", GameController.LevelIndex.ToString() }, { "Time", GameController.Instance().timeSinceDayStart.ToString() } });
    }

    public static void LogOnGameOverTimeOver()
    {
        Analytics.CustomEvent(prefix + "GameOverTimeOver", new System.Collections.Generic.Dictionary<string, object> { { "LevelIndex", GameController.LevelIndex }, { "Time", GameController.Instance().timeSinceDayStart } });
        FlurryAnalytics.logEvent("GameOverTimeOver", new System.Collections.Generic.Dictionary<string, string> { { "LevelIndex", GameController.LevelIndex.ToString() }, { "Time", GameController.Instance().timeSinceDayStart.ToString() } });
    }

    public static void LogOnGameOverScaredLove()
    {
        Analytics.CustomEvent(prefix + "GameOverScaredLove", new System.Collections.Generic.Dictionary<string, object> { { "LevelIndex", GameController.LevelIndex }, { "Time", GameController.Instance().timeSinceDayStart } });
        FlurryAnalytics.logEvent("GameOverScaredLove", new System.Collections.Generic.Dictionary<string, string> { { "LevelIndex", GameController.LevelIndex.ToString() }, { "Time", GameController.Instance().timeSinceDayStart.ToString() } });
    }

    public static void LogOnGameOverTeacherCaught()
    {
        Analytics.CustomEvent(prefix + "GameOverTeacherCaught", new System.Collections.Generic.Dictionary<string, object> { { "LevelIndex", GameController.LevelIndex }, { "Time", GameController.Instance().timeSinceDayStart } });
        FlurryAnalytics.logEvent("GameOverTeacherCaught", new System.Collections.Generic.Dictionary<string, string> { { "LevelIndex", GameController.LevelIndex.ToString() }, { "Time", GameController.Instance().timeSinceDayStart.ToString() } });
    }

    public static void LogOnGameOverExit()
    {
        Analytics.CustomEvent(prefix + "GameOverExit", new System.Collections.Generic.Dictionary<string, object> { { "LevelIndex", GameController.LevelIndex }, { "Time", GameController.Instance().timeSinceDayStart } });
        FlurryAnalytics.logEvent("GameOverExit", new System.Collections.Generic.Dictionary<string, string> { { "LevelIndex", GameController.LevelIndex.ToString() }, { "Time", GameController.Instance().timeSinceDayStart.ToString() } });
    }

    /// <summary>
    /// Both back ends get an empty parameter set, so only the event name and its count are
    /// recorded.
    /// </summary>
    public static void LogShopOpened()
    {
        Analytics.CustomEvent(prefix + "ShopOpened", new System.Collections.Generic.Dictionary<string, object> { });
        FlurryAnalytics.logEvent("ShopOpened", new System.Collections.Generic.Dictionary<string, string> { });
    }

    /// <summary>
    /// The index is passed through unchanged; nothing here checks that it is in range.
    /// </summary>
    public static void LogItemBought(int index)
    {
        Analytics.CustomEvent(prefix + "ItemBought", new System.Collections.Generic.Dictionary<string, object> { { "ItemIndex", index } });
        FlurryAnalytics.logEvent("ItemBought", new System.Collections.Generic.Dictionary<string, string> { { "ItemIndex", index.ToString() } });
    }

    /// <summary>
    /// Sent only to Unity, with no parameters, under the name "Android_LogOnGreenlight". Flurry
    /// gets no event.
    /// </summary>
    public static void LogOnGreenlight()
    {
        Analytics.CustomEvent(prefix + "LogOnGreenlight", null);
    }
}
