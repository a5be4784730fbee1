/*
 * Shows a fraction by setting the Bar object's local x scale; for example, 0.5 draws it at half
 * its width.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    public GameObject Bar;

    public void SetPercentage(float percentage)
    {
        var scale = Bar.transform.localScale;
        scale.x = percentage;
        Bar.transform.localScale = scale;
    }
}
