/*
 * Lifts the object to y 0.1, keeping x and z, whenever it drops below MaxNegativeHight, which
 * defaults to -1.
 */
using UnityEngine;

public class PutBackToYZero : MonoBehaviour
{
    public float MaxNegativeHight = -1;

    private void Update()
    {
        if (transform.position.y < MaxNegativeHight)
        {
            transform.position = new Vector3(transform.position.x, 0.1f, transform.position.z);
        }
    }
}
