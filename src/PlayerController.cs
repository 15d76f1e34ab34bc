using UnityEngine;

/// <summary>
/// The player: its sound, whether it takes input, and the body it drags.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public CharacterSound characterSound;
    public GameObject draggedBody;

    public bool IsInputEnabled { get; set; } = true;

    void Awake()
    {
        characterSound = GetComponent<CharacterSound>();
    }

    public void StopDragOnDeath()
    {
        draggedBody = null;
    }
}
