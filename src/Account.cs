/*
 * Holds the player's state in static members, shared by every caller for the life of the process.
 * Each of the three setting properties stores the new value before raising its event with it, so a
 * handler that reads the property back sees the new value. Setting an unchanged value raises the
 * event again. The defaults are ads on and volume 1, and the language is read from
 * Application.systemLanguage when the class first initializes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's profile, kept in memory: progress, coins, purchases and settings. Setting a
/// visual setting, the volume or the fps lock raises its event.
/// </summary>
public static class Account
{
    public enum VisualSettings
    {
        Fastest = 0,
        Fast,
        Simple,
        Good,
        Beautiful,
        Fantastic
    };

    public static event Action<VisualSettings> OnVisualSettingsChanged;
    public static event Action<float> OnVolumeChanged;
    public static event Action<bool> OnFpsLockChanged;

    public static int LevelsPassed { get; set; }
    public static List<int> WitnessIds { get; set; } = new List<int>();
    public static int Coins { get; set; }
    public static bool IsAdsEnabled { get; set; } = true;
    public static SystemLanguage Language { get; set; } = Application.systemLanguage;

    private static VisualSettings visualSettings;
    public static VisualSettings Visual_Settings
    {
        get
        {
            return visualSettings;
        }

        set
        {
            visualSettings = value;
            // Checked because an event with no subscribers is null, and invoking it would throw.
            if (OnVisualSettingsChanged != null)
                OnVisualSettingsChanged(value);
        }
    }

    private static float volume = 1;
    public static float Volume
    {
        get
        {
            return volume;
        }

        set
        {
            volume = value;
            if (OnVolumeChanged != null)
                OnVolumeChanged(value);
        }
    }

    private static bool isFpsLocked;
    public static bool IsFpsLocked
    {
        get
        {
            return isFpsLocked;
        }

        set
        {
            isFpsLocked = value;
            if (OnFpsLockChanged != null)
                OnFpsLockChanged(value);
        }
    }

    public static void GiveRewardForPassedLevel(int level)
    {
        // The reward scales with the level passed: level 3 adds 300 coins, and level 0 adds none.
        Coins += 100 * level;
    }
}
