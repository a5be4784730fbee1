using UnityEngine;

/// <summary>
/// Drives an enemy's Animator the way NPCAnimation drives an NPC's. Gets the Animator on first use,
/// so these methods also work before Start has run.
/// </summary>
public class EnemyAnimation : MonoBehaviour
{
    private Animator _animator;

    private Animator Animator
    {
        get
        {
            if (!_animator)
            {
                _animator = GetComponent<Animator>();
            }
            return _animator;
        }
    }

    public void PlayAttack()
    {
        Animator.SetTrigger("attack");
    }

    public void PlayRunning()
    {
        Animator.SetBool("running", true);
    }

    public void StopRunning()
    {
        Animator.SetBool("running", false);
    }

    public void Die()
    {
        Animator.SetTrigger("die");
    }
}
