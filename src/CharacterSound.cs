using UnityEngine;

/// <summary>
/// Plays the character's clips on the AudioSource of its object.
/// </summary>
public class CharacterSound : MonoBehaviour
{
    public AudioClip levelFailed;

    public void PlayLevelFailed()
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = levelFailed;
        source.Play();
    }
}
