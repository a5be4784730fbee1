/*
 * Performs an enemy's melee hit: a box in front of the enemy is checked with BoxCastAll, and the
 * first hit object with Stats and a target tag takes this enemy's attack value.
 */
using UnityEngine;

public class EnemyInteract : MonoBehaviour
{
    private Stats _myStats;
    public bool debugShowRay;
    public float standardInteractionRange = 1f;

    void Start()
    {
        _myStats = GetComponent<Stats>();
    }

    void Update()
    {
    }
    private void OnDrawGizmos()
    {
        if (debugShowRay)
        {
            Vector3 boxPos = transform.position + transform.forward * standardInteractionRange;
            Vector3 boxSize = Vector3.one * standardInteractionRange;
            // Doubled because DrawCube takes a full size while BoxCastAll takes half extents.
            Gizmos.DrawCube(boxPos, boxSize * 2);
        }
    }

    /// <summary>
    /// A range of 0 means standardInteractionRange. A range of 1 gives a box reaching from the
    /// enemy to 2 units ahead and 1 unit to each side, aligned to world axes, with a cast distance
    /// of 0.
    /// </summary>
    private RaycastHit[] GetHits(float interactionRange = 0)
    {
        if (interactionRange == 0)
        {
            interactionRange = standardInteractionRange;
        }
        Vector3 boxPos = transform.position + transform.forward * interactionRange;
        Vector3 boxSize = Vector3.one * interactionRange;
        return Physics.BoxCastAll(boxPos, boxSize, transform.forward, Quaternion.identity, 0f);
    }

    public void DoAttack()
    {
        foreach (RaycastHit hit in GetHits(0))
        {

            // Ends after the first hit that is not this enemy and has Stats, so at most one target
            // is damaged per attack and the choice depends on hit order.
            if (transform != hit.transform)
            {
                Stats stats = null;
                if (hit.transform.CompareTag("Building") || hit.transform.CompareTag("Player") || hit.transform.CompareTag("NPC"))
                {
                    stats = hit.transform.gameObject.GetComponent<Stats>();

                }
                // Template and model colliders sit on child objects, so Stats is read from their
                // parent.
                if (hit.transform.CompareTag("BuildingTemplate") || hit.transform.CompareTag("BuildingModel"))
                {
                    stats = hit.transform.parent.gameObject.GetComponent<Stats>();

                }

                stats?.GetDamage(_myStats.attack);
                if (stats != null) return; 
            }
        }
    }
}
