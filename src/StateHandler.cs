/*
 * Shared helpers for a random centred position and a flat proximity test.
 */
using UnityEngine;
using UnityEngine.AI;

public static class StateHandler
{
    public static Vector3 GetRandomPosition(IntVector2 bounds)
    {
        // Bounds are halved by integer division and passed to the int form of Random.Range, so x
        // and z are whole numbers. bounds.x of 10 gives -5 to 4, and y stays at 0.25.
        return new Vector3(0, 0.25f, 0)
        {
            x = Random.Range(-(bounds.x / 2), (bounds.x / 2)),
            z = Random.Range(-(bounds.z / 2), (bounds.z / 2))
        };
    }
    public static bool nearTarget(NavMeshAgent agent, Vector3 Target)
    {
        float agentX = agent.transform.position.x;
        float agentZ = agent.transform.position.z;

        // Inclusive square of half-width 0.5 in x and z, ignoring height. An agent at (2.3, 1.6)
        // against a target at (2, 2) counts as near.
        if ((agentX >= Target.x - .5f && agentX <= Target.x + .5f) && (agentZ >= Target.z - .5f && agentZ <= Target.z + .5f))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
