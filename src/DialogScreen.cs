using System;
using UnityEngine;

/// <summary>
/// A dialog with a message and one or two buttons; its OK and Cancel taps call their actions.
/// </summary>
public class DialogScreen : MonoBehaviour
{
    public enum WindowButtonNumber
    {
        one = 0,
        two
    };

    public string message;
    public string okText;
    public string cancelText;
    public Action onOk;
    public Action onCancel;
    public WindowButtonNumber buttonNumber;

    public void OnOkClick()
    {
        if (onOk != null)
            onOk();
    }

    public void OnCancelClick()
    {
        if (onCancel != null)
            onCancel();
    }
}
