using UnityEngine;

/// <summary>
/// A bench an NPC can use, to sit or to smoke.
/// </summary>
public class UsableTalkBench : MonoBehaviour
{
    public enum SitAnimationType
    {
        sit = 0,
        smoke
    };

    public SitAnimationType sitAnimationType;
}
