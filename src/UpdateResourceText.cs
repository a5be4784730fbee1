/*
 * Shows wood, stone and metal amounts in three text fields. Each update activates the object and
 * adds to a count, so Disable hides it only after matching calls.
 */
using TMPro;
using UnityEngine;

public class UpdateResourceText : MonoBehaviour
{
    private int counter;
    public TextMeshProUGUI woodText;
    public TextMeshProUGUI stoneText;
    public TextMeshProUGUI metalText;

    public void UpdateText(int wood, int stone, int metal)
    {
        this.gameObject.SetActive(true);
        woodText.SetText(wood.ToString());
        stoneText.SetText(stone.ToString());
        metalText.SetText(metal.ToString());
        counter++;
    }

    public void Disable()
    {
        // Example: two UpdateText calls followed by one Disable leave the count at 1 and the panel
        // visible; clamping to zero keeps extra Disable calls from going negative.
        counter--;
        if (counter <= 0)
        {
            this.gameObject.SetActive(false);
            counter = 0;
        }
    }
}
