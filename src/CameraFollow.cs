/*
 * Keeps the camera at its starting offset from the target in the horizontal plane, moving only
 * once it has drifted more than deadZone.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public float deadZone = 1f;
    public float movementSpeed = 1f;

    Vector3 relativePosition;
    public Transform targeTransform;

    void Start()
    {
        relativePosition = transform.position - targeTransform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Drift between the camera and the place its starting offset asks for.
        Vector3 movement = transform.position - relativePosition - targeTransform.position;

        if(movement.magnitude > deadZone)
        {
            Vector3 movementVector = new Vector3(-movement.x, 0, -movement.z);
            // Speed grows with the square of the drift: a 2-unit drift at movementSpeed 1 moves 4
            // units per second. Height drift counts in the magnitude but is not corrected.
            transform.Translate(movementVector * movement.magnitude * movementSpeed * Time.deltaTime, Space.World);
      }
    }
}
