/*
 * Each frame reads the two input axes and hands them to Movement. While Interact is paused or
 * PlayerStance forbids interruption, it stops the walk and run animations instead.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private Movement _movement;
    private PlayerStance _playerStance;
    private Interact _interact;
    private PlayerMoveAnimation _playerMoveAnimation;

    void Start()
    {
        _movement = GetComponent<Movement>();
        _playerStance = GetComponent<PlayerStance>();
        _interact = GetComponent<Interact>();
        _playerMoveAnimation = GetComponent<PlayerMoveAnimation>();
    }
    void Update()
    {
        // While blocked, Move is not called at all, so the extra gravity in Movement is not
        // applied either.
        if (_interact.IsPaused() || !_playerStance.CanInterrupt())
        {
            _playerMoveAnimation.StopMoving();
            return;
        }

        float inputX = Input.GetAxis("Horizontal");
        float inputY = Input.GetAxis("Vertical");

        _movement.Move(new Vector2(inputX, inputY));
    }
}
