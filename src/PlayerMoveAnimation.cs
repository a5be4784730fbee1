/*
 * Sets the walking and running Animator flags. Movement calls SetAnimations with its input, and
 * PlayerMovement calls StopMoving while input is blocked. The null-conditional calls do nothing
 * when no Animator was found.
 */
using UnityEngine;

public class PlayerMoveAnimation : MonoBehaviour
{

    private Animator _anim;

    // Start is called before the first frame update
    void Start()
    {
        _anim = GetComponent<Animator>();
    }

    public void StopMoving()
    {
        _anim?.SetBool("walking", false);
        _anim?.SetBool("running", false);
    }

    public void SetAnimations(Vector2 direction, bool running)
    {
        
        // Input shorter than 0.01 counts as standing still.
        if (direction.magnitude < 0.01f)
        {
            _anim?.SetBool("walking", false);  
        } else
        {
            _anim?.SetBool("walking", true);
        }

        // Running is set regardless of movement, so holding Running while idle gives running true
        // with walking false.
        _anim?.SetBool("running", running);
    }
}
