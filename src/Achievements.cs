using UnityEngine;

/// <summary>
/// Reports achievements at 100% to the platform's social service.
/// </summary>
public static class Achievements
{
    public static void UnlockLevelPassed(int level)
    {
        Unlock("level_passed_" + level);
    }

    public static void UnlockSmokingKills()
    {
        Unlock("smoking_kills");
    }

    static void Unlock(string id)
    {
        Social.ReportProgress(id, 100, success => Debug.Log("Achievement " + id + " reported: " + success));
    }
}
