using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays the music of the current mood. One instance is kept across scenes; a second one destroys
/// itself.
/// </summary>
public class SoundController : MonoBehaviour
{
    public enum SoundMood
    {
        storyTellingTheme = 0
    };

    public static SoundController Instance { get; private set; }

    public AudioMixer audioMixer;
    public AudioSource source;
    /// <summary>
    /// One clip for each mood, indexed by the enum value.
    /// </summary>
    public AudioClip[] moodClips;
    private SoundMood mood;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SetMood(SoundMood value, bool force = false)
    {
        if (!force && source.isPlaying && mood == value)
        {
            return;
        }
        mood = value;
        source.clip = moodClips[(int)value];
        source.Play();
    }
}
