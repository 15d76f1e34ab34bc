using System;
using UnityEngine;

/// <summary>
/// A cut-scene shown over the level; closing it destroys the screen and raises OnCloseScreen.
/// </summary>
public class CutSceneScreen : MonoBehaviour
{
    public event Action OnCloseScreen;

    public void Close()
    {
        Destroy(gameObject);
        if (OnCloseScreen != null)
            OnCloseScreen();
    }
}
