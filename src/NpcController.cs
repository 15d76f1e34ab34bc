using UnityEngine;

/// <summary>
/// An NPC spawned from its level meta; alive until it dies, which it reports to the GameController.
/// </summary>
public class NpcController : MonoBehaviour
{
    public NpcMeta meta;
    public GameObject currenUsableObjectByNPC;

    public bool IsAlive { get; private set; } = true;

    public static void SpawnNpc(NpcMeta meta)
    {
        GameObject npc = Instantiate(Resources.Load("NPC/" + meta.prefab) as GameObject);
        npc.GetComponent<NpcController>().meta = meta;
    }

    public void Die()
    {
        IsAlive = false;
        GameController.Instance().NotifyNpcDied(this);
    }
}
