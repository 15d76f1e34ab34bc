/*
 * Opens UI screens by loading a prefab from Resources by its path and instantiating a copy. Awake
 * publishes this controller through the static field and OnDestroy clears it, so Instance() gives
 * the live one. ShowDialogScreen first destroys the dialog it opened last. Then, when show is
 * true, it opens a new one and copies the message, texts, callbacks and button count onto its
 * DialogScreen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens the scene's screens from their prefabs under Resources/Screens.
/// </summary>
public class ScreenController : MonoBehaviour
{
    private static ScreenController instance;
    private GameObject dialogScreen;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Null where the scene has no ScreenController.
    /// </summary>
    public static ScreenController Instance()
    {
        return instance;
    }

    public GameObject LoadScreen(string path)
    {
        return Instantiate(Resources.Load(path) as GameObject);
    }

    public GameObject ShowLoadingScreen()
    {
        return LoadScreen("Screens/LoadingScreen");
    }

    public void ShowDialogLabel(string text)
    {
        LoadScreen("Screens/DialogLabel").GetComponent<Text>().text = text;
    }

    public void ShowDialogScreen(bool show, string message, string okText, string cancelText, Action onOk, Action onCancel, DialogScreen.WindowButtonNumber buttonNumber)
    {
        // Runs even when show is false, so passing false only closes the open dialog.
        HideDialogScreen();
        if (show)
        {
            dialogScreen = LoadScreen("Screens/DialogScreen");
            DialogScreen dialog = dialogScreen.GetComponent<DialogScreen>();
            dialog.message = message;
            dialog.okText = okText;
            dialog.cancelText = cancelText;
            dialog.onOk = onOk;
            dialog.onCancel = onCancel;
            dialog.buttonNumber = buttonNumber;
        }
    }

    public void HideDialogScreen()
    {
        if (dialogScreen != null)
        {
            Destroy(dialogScreen);
        }
    }
}
