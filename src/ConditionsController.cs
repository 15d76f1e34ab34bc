using UnityEngine;

/// <summary>
/// Keeps the level's goal and passes the level when the NPC tagged "Target" dies.
/// </summary>
public class ConditionsController : MonoBehaviour
{
    public string goalTitle;
    public string goalInfo;
    private GameController gameController;

    public void Init(GameController controller, string goalTitle, string goalInfo)
    {
        gameController = controller;
        this.goalTitle = goalTitle;
        this.goalInfo = goalInfo;
        gameController.OnNpcDied += OnNpcDied;
    }

    void OnNpcDied(NpcController npc)
    {
        if (npc.tag == "Target")
        {
            gameController.LevelPassed(3);
        }
    }
}
