/*
 * Moves a CharacterController on the ground plane along the camera's flattened axes and faces the
 * direction of travel. It adds an extra downward pull when above ground height, and uses walk or
 * run speed depending on the Running button. PlayerMovement calls Move each frame. Rigidbodies the
 * controller touches get an impulse along the player's facing.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public float moveSpeed = 5f;
    public float runningSpeed = 8f;
    public float pushPower = 1.0f;
    private CharacterController _characterController;
    private PlayerMoveAnimation _playerMoveAnimation;

    public Transform CameraTransform;

    void Start()
    {
        _characterController = GetComponent<CharacterController>();
        _playerMoveAnimation = GetComponent<PlayerMoveAnimation>();
    }
    
    void OnControllerColliderHit(ControllerColliderHit collision)
    {
        Rigidbody body = collision.rigidbody;
        if (body)
        {
            // Apply the push and take strength into account
            body.AddForce(pushPower * transform.forward, ForceMode.Impulse);
        }
    }

    Vector3 GetForward()
    {
        // Without a camera, input maps straight onto the world axes.
        if (CameraTransform == null)
            return Vector3.forward;

        Vector3 forward = CameraTransform.forward;
        // Flattening before normalizing keeps a tilted camera from slowing movement; for example,
        // forward (0, -0.6, 0.8) becomes (0, 0, 1).
        forward.y = 0;
        forward = forward.normalized;
        return forward;
    }

    Vector3 GetRight()
    {
        if (CameraTransform == null)
            return Vector3.right;

        Vector3 right = CameraTransform.right;
        right.y = 0;
        right = right.normalized;
        return right;
    }

    public void Move(Vector2 direction)

    {
        var isRunning = Input.GetButton("Running");

        // Caps diagonal input, so (1, 1) moves at length 1 instead of about 1.41; smaller analog
        // input keeps its partial speed.
        if (direction.magnitude > 1)
        {
            direction.Normalize();
        }

        _playerMoveAnimation?.SetAnimations(direction, isRunning);

        var forward = GetForward() * direction.y;
        var right = GetRight() * direction.x;

        var movement = new Vector3(forward.x + right.x, 0, forward.z + right.z);

        // The player keeps the last facing while idle instead of rotating toward a near-zero
        // vector.
        if (Mathf.Abs(movement.magnitude) > 0.001f)
        {
            var lookRotation = Quaternion.LookRotation(movement, transform.up);
            transform.rotation = lookRotation;
        }

        // add more "gravity" to get inbetween the tiles
        if (transform.position.y > 0.01f)
        {
            // Gravity joins the movement before the speed scaling below, so this term is also
            // multiplied by speed and deltaTime.
            movement += Physics.gravity * Time.deltaTime;
        }

        if (isRunning)
        {
            movement *= runningSpeed * Time.deltaTime;
        } else
        {
            movement *= moveSpeed * Time.deltaTime;
        }

        // CharacterController.Move takes a displacement, which is why the vector was scaled by
        // deltaTime.
        _characterController.Move(movement);
    }
}
