/*
 * Writes the shared inventory's counts into nine text fields, but only when the panel is enabled.
 * The shown counts therefore stay fixed until the panel is reopened. The GlobalInventory under the
 * GameController tag is looked up on the first enable and reused afterwards. With
 * infiniteResources every field shows 9999; otherwise each field takes its count from
 * resourceDictionary.
 */
using UnityEngine;
using TMPro;

public class UiInventoryUpdate : MonoBehaviour
{
    public TextMeshProUGUI woodTextField;
    public TextMeshProUGUI stoneTextField;
    public TextMeshProUGUI oreTextField;
    public TextMeshProUGUI metalTextField;
    public TextMeshProUGUI foodTextField;
    public TextMeshProUGUI arrowsTextField;
    public TextMeshProUGUI bowsTextField;
    public TextMeshProUGUI woodSwordsTextField;
    public TextMeshProUGUI MetalSwordsTextField;

    private GlobalInventory _globalInventory;

    

    void OnEnable()
    {
        // Unity's bool conversion treats an unassigned or destroyed component as false, so the
        // lookup runs again in either case.
        if (!_globalInventory)
        {
            _globalInventory = GameObject.FindGameObjectWithTag("GameController").GetComponent<GlobalInventory>();
        }

        if (_globalInventory.infiniteResources)
        {
            // This text is fixed; the real counts are not read in this mode.
            var max = "9999";
            woodTextField.SetText(max);
            stoneTextField.SetText(max);
            oreTextField.SetText(max);
            metalTextField.SetText(max);
            foodTextField.SetText(max);            
            arrowsTextField.SetText(max);
            bowsTextField.SetText(max);            
            MetalSwordsTextField.SetText(max);
            woodSwordsTextField.SetText(max);

            return;
        }


        // A type missing from the dictionary leaves its field's previous text unchanged rather
        // than showing 0.
        var dictionary = _globalInventory.resourceDictionary;

        if (dictionary.ContainsKey(GlobalInventory.ResourceType.Wood))
        {
            woodTextField.SetText(dictionary[GlobalInventory.ResourceType.Wood].ToString());
        }
        if (dictionary.ContainsKey(GlobalInventory.ResourceType.Stone))
        {
            stoneTextField.SetText(dictionary[GlobalInventory.ResourceType.Stone].ToString());
        }
        // Ore and Metal are separate types, each shown in its own field.
        if (dictionary.ContainsKey(GlobalInventory.ResourceType.Ore))
        {
            oreTextField.SetText(dictionary[GlobalInventory.ResourceType.Ore].ToString());
        }
        if (dictionary.ContainsKey(GlobalInventory.ResourceType.Metal))
        {
            metalTextField.SetText(dictionary[GlobalInventory.ResourceType.Metal].ToString());
        }
        if (dictionary.ContainsKey(GlobalInventory.ResourceType.Food))
        {
            foodTextField.SetText(dictionary[GlobalInventory.ResourceType.Food].ToString());
        }
        if (dictionary.ContainsKey(GlobalInventory.ResourceType.Arrows))
        {
            arrowsTextField.SetText(dictionary[GlobalInventory.ResourceType.Arrows].ToString());
        }
        if (dictionary.ContainsKey(GlobalInventory.ResourceType.Bows))
        {
            bowsTextField.SetText(dictionary[GlobalInventory.ResourceType.Bows].ToString());
        }
        // MetalSword fills MetalSwordsTextField and WoodSwords fills woodSwordsTextField.
        if (dictionary.ContainsKey(GlobalInventory.ResourceType.MetalSword))
        {
            MetalSwordsTextField.SetText(dictionary[GlobalInventory.ResourceType.MetalSword].ToString());
        }
        if (dictionary.ContainsKey(GlobalInventory.ResourceType.WoodSwords))
        {
            woodSwordsTextField.SetText(dictionary[GlobalInventory.ResourceType.WoodSwords].ToString());
        }
    }
}
