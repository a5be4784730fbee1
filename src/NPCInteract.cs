/*
 * Gives an NPC a melee hit. DoAttack tests a box in front of it, the same way the player's GetHits
 * does, and applies the NPC's own attack stat. Start caches the Stats that DoAttack reads.
 */
using UnityEngine;

public class NPCInteract : MonoBehaviour
{
    public float standardInteractionRange = 1f;

    public bool debugShowRay = false;
    private Stats _myStats;

    private Animator _anim;

    void Start()
    {
        _myStats = GetComponent<Stats>();
        _anim = GetComponent<Animator>();
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Draws the box GetHits tests: one range ahead, with half-extents equal to the range.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (debugShowRay)
        {
            Vector3 position = transform.position + transform.forward * standardInteractionRange;
            Vector3 scale = Vector3.one * standardInteractionRange;
            Gizmos.DrawCube(position, scale * 2);
        }
    }

    private RaycastHit[] GetHits(float interactionRange = 0.0f)
    {
        // Zero stands for the default range, so a range of exactly 0 cannot be requested.
        if (interactionRange == 0f)
        {
            interactionRange = standardInteractionRange;
        }

        var origin = transform.position + transform.forward * interactionRange;
        var size = Vector3.one * interactionRange;
        return Physics.BoxCastAll(origin, size, transform.forward, Quaternion.identity, 0f);
    }

    /// <summary>
    /// Damages the first Damageable hit other than itself; other colliders in reach are passed
    /// over.
    /// </summary>
    public void DoAttack()
    {
        var hits = GetHits();
        foreach (var hit in hits)
        {
            // The box can include the NPC's own collider.
            if (transform == hit.transform)
                continue;

            Stats otherStats = null;

            // Only the Damageable tag counts here; unlike the player's sword, Player-tagged
            // objects are not damaged.
            if (hit.transform.CompareTag("Damageable"))
            {
                otherStats = hit.transform.gameObject.GetComponent<Stats>();
            }

            otherStats?.GetDamage(_myStats.attack);
            if (otherStats != null) return;
        }
    }
}
