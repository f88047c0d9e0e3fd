/*
 * Missile that chooses a target once at spawn and then homes on it. The target is the nearest live
 * trigger target under the mission controller, within 10000 units and within 30 degrees of the
 * player's nose; with no valid target the missile flies straight. It is destroyed after 30 s or
 * when it hits a "Target" object.
 */
using UnityEngine;

public class FSInteligentMissiles : MonoBehaviour
{
    // Transform of the GameObject you want to shoot
    private Transform MyTransform;
    private Transform NearestTarget;
    public GameObject Explosion;

    void Start()
    {
        MyTransform = GetComponent<Transform>();
        // Candidates are all FSTriggerController children of the first FSMissionController found
        // in the scene.
        FSTriggerController[] Targets = FindObjectOfType<FSMissionController>().GetComponentsInChildren<FSTriggerController>();
        Transform[] mTargets = new Transform[Targets.Length];
        for (int i = 0; i < Targets.Length; i++)
        {
            mTargets[i] = Targets[i].transform;
        }
        NearestTarget = GetClosestEnemy(mTargets);
        if (NearestTarget != null)
        {
            Vector3 DirToTarget = NearestTarget.position - TGAircraft.aircraftTransform.position;
            float PlayerToTargetAngle = Vector3.Angle(TGAircraft.aircraftTransform.forward, DirToTarget);
            // A target more than 30 degrees away from the player's forward direction is dropped,
            // so the missile flies straight.
            if (PlayerToTargetAngle > 30)
            {
                NearestTarget = null;
            }
        }

        Destroy(this.gameObject, 30);
    }

    void FixedUpdate()
    {
        if (NearestTarget != null)
        {
            // Re-aims at the target on every physics step, then moves 20 units along its own
            // forward axis.
            MyTransform.LookAt(NearestTarget);
            MyTransform.Translate(Vector3.forward * 20, Space.Self);
        }
        else
        {
            MyTransform.Translate(Vector3.forward * 20, Space.Self);
        }
    }

    Transform GetClosestEnemy(Transform[] Targets)
    {
        if (Targets.Length > 0)
        {
            Transform bestTarget = null;
            float closestDistanceSqr = Mathf.Infinity;
            Vector3 currentPosition = MyTransform.position;
            foreach (Transform potentialTarget in Targets)
            {
                // Targets whose FSWayPointFollow reports IsDestroyed are skipped; targets without
                // that component are still considered.
                if (potentialTarget.GetComponent<FSWayPointFollow>() != null)
                {
                    if (potentialTarget.GetComponent<FSWayPointFollow>().IsDestroyed)
                    {
                        continue;
                    }
                }
                Vector3 directionToTarget = potentialTarget.transform.position - currentPosition;
                // Squared distances are enough to pick the nearest target; the real distance is
                // only computed once, for the 10000-unit limit.
                float dSqrToTarget = directionToTarget.sqrMagnitude;
                if (dSqrToTarget < closestDistanceSqr)
                {
                    closestDistanceSqr = dSqrToTarget;
                    bestTarget = potentialTarget;
                }
            }
            if (bestTarget != null)
            {
                float targetDistance = Vector3.Distance(bestTarget.transform.position, currentPosition);
                if (targetDistance < 10000)
                {
                    return bestTarget;
                }
            }
            return null;

        }
        else
        {
            return null;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only colliders whose name starts with "Target" count; the hit target must carry
        // FSWayPointFollow.
        if (other.name.StartsWith("Target"))
        {
            other.GetComponent<FSWayPointFollow>().DestroyThis();
            // The explosion is detached before the missile is destroyed, so it is not removed
            // along with the missile.
            Explosion.transform.SetParent(null, true);
            Explosion.SetActive(true);
            Destroy(this.gameObject);
        }
    }
}
