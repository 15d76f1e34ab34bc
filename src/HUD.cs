using UnityEngine;

/// <summary>
/// The in-game controls: the joystick, hidden while paused, and the game-over pause screen.
/// </summary>
public class HUD : MonoBehaviour
{
    private static HUD instance;
    public Joystick joystick;

    void Awake()
    {
        instance = this;
    }

    public static HUD Instance()
    {
        return instance;
    }

    public void EnableHUDForPause(bool enable)
    {
        joystick.gameObject.SetActive(enable);
    }

    public void ShowPauseScreenGameOver()
    {
        ScreenController.Instance().LoadScreen("Screens/PauseScreenGameOver");
    }
}
