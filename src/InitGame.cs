/*
 * Keeps one persistent object that applies the player's quality, volume and frame-rate settings
 * from Account and reapplies them on change events. It also creates the Android billing wrapper,
 * and any later copy destroys itself.
 */
using UnityEngine;

public class InitGame : MonoBehaviour
{

    private static InitGame instance;

	// Use this for initialization
	void Start ()
    {
        if(instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            Account.OnVisualSettingsChanged += OnVisualSettingsChanged;
            OnVisualSettingsChanged(Account.Visual_Settings);
            Account.OnVolumeChanged += OnVolumeChanged;
            Account.OnFpsLockChanged+= OnFpsLockChanged;
            OnVolumeChanged(Account.Volume);
            IAPAndroid.Instance();
        }

        // These sound calls sit outside the if, so they run in every Start, including a
        // duplicate's.
        SoundController.Instance.audioMixer.SetFloat("CutOffFreq", 2000);
        SoundController.Instance.SetMood(SoundController.SoundMood.storyTellingTheme, true);
        SoundController.Instance.source.loop = true;
    }

    void OnDestroy()
    {
        // Removing a handler that was never added, as in a destroyed duplicate, has no effect.
        Account.OnVisualSettingsChanged -= OnVisualSettingsChanged;
        Account.OnVolumeChanged -= OnVolumeChanged;
        Account.OnFpsLockChanged -= OnFpsLockChanged;
    }

    void OnFpsLockChanged (bool obj)
    {
        // True caps the frame rate at 60 per second; false sets int.MaxValue, which in effect
        // removes the cap.
        Application.targetFrameRate = obj ? 60 : int.MaxValue;
    }

    void OnVolumeChanged (float obj)
    {
        AudioListener.volume = obj;
    }

    void OnVisualSettingsChanged (Account.VisualSettings obj)
    {
        QualitySettings.SetQualityLevel((int) obj);
    }
}
