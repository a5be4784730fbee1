/*
 * Drives an NPC's Animator for attacking and walking. Each call fetches the Animator on first use,
 * since the class has no Start.
 */
using UnityEngine;

public class NPCAnimation : MonoBehaviour
{
    private Animator _animator;

    public void PlayAttack()
    {
        if (!_animator)
        {
            _animator = GetComponent<Animator>();
        }
        // The weapon value is set before the trigger so the attack fires with weapon 1.
        _animator.SetInteger("weapon", 1);
        _animator.SetTrigger("attackPrimary");
    }

    public void PlayRunning()
    {
        if (!_animator)
        {
            _animator = GetComponent<Animator>();
        }
        _animator.SetBool("walking", true);
    }

    public void StopRunning()
    {
        if (!_animator)
        {
            _animator = GetComponent<Animator>();
        }
        _animator.SetBool("walking", false);
    }
}
