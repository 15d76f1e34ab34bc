/*
 * Counts dead NPC, Target and Teacher colliders inside a grave's trigger, using a set so that each
 * body is counted once. Every change in the count makes GameController recount the hidden bodies.
 */
using System.Collections.Generic;
using UnityEngine;

public class GraveCollisionDetector : MonoBehaviour
{
    public int BodyCount { get; set; }

    private readonly HashSet<Collider> bodies = new HashSet<Collider>();

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "NPC" || other.tag == "Target" || other.tag == "Teacher")
        {
            // Life is checked only when the collider enters, so a body that dies inside the
            // trigger is counted only if it enters again.
            if (!other.GetComponent<NpcController>().IsAlive && bodies.Add(other))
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
            if (bodies.Remove(other))
            {
                // Exit lowers the count only for a body that enter counted, keeping it paired with
                // enter.
                BodyCount--;
                GameController.Instance().UpdateNotHiddenBodyCount();
            }
        }
    }
}
