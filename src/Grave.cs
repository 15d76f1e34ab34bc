/*
 * Controls a grave that opens and closes when used and shows one visual object for each state. A
 * child collision detector counts dead bodies inside. The grave reports that count as hidden only
 * when it is not open. Each use asks GameController to recount the hidden bodies.
 */
using UnityEngine;

public class Grave : MonoBehaviour
{
    public enum GraveState
    {
        initial = 0,
        open,
        closed
    }

    public GraveState graveState;

    /// <summary>
    /// Indexed by the GraveState value, so it needs at least three entries: initial, open and
    /// closed.
    /// </summary>
    public GameObject[] state;

    public GraveCollisionDetector detector;

    void Awake()
    {
        if (graveState == GraveState.initial)
        {
            detector.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Initial or closed becomes open; open becomes closed, and that turns the detector on.
    /// </summary>
    public void Use()
    {
        if (graveState == GraveState.initial || graveState == GraveState.closed)
        {
            graveState = GraveState.open;
            UpdateVisualState();
            if (graveState == GraveState.closed)
            {
                detector.gameObject.SetActive(true);
            }
        }
        else
        {
            graveState = GraveState.closed;
            detector.gameObject.SetActive(true);
            UpdateVisualState();
        }
        GameController.Instance().UpdateNotHiddenBodyCount();
    }

    private void UpdateVisualState()
    {
        foreach(GameObject go in state)
        {
            go.SetActive(false);
        }
        state[(int)graveState].SetActive(true);
    }

    /// <summary>
    /// An open grave hides nothing; in the other states it reports the detector's count.
    /// </summary>
    public int GetBodyCount()
    {
        return graveState == GraveState.open ? 0 : detector.BodyCount;
    }
}
