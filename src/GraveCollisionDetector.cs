using UnityEngine;

/// <summary>
/// Counts dead NPC, Target and Teacher bodies inside the grave's trigger.
/// </summary>
public class GraveCollisionDetector : MonoBehaviour
{
    public int BodyCount { get; set; }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "NPC" || other.tag == "Target" || other.tag == "Teacher")
        {
            // Only dead bodies count; every tagged collider must have an NpcController.
            if (!other.GetComponent<NpcController>().IsAlive)
            {
                BodyCount++;
                GameController.Instance().UpdateNotHiddenBodyCount();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "NPC" || other.tag == "Target" || other.tag == "Teacher")
        {
            if (!other.GetComponent<NpcController>().IsAlive)
            {
                // Exit lowers the count only if the body is still dead, keeping it paired with
                // enter.
                BodyCount--;
                GameController.Instance().UpdateNotHiddenBodyCount();
            }
        }
    }
}
