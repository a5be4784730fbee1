/*
 * While the player stands in this trigger, fills the building resource panel with the wood, stone
 * and metal reported by the BuildingScript on this object. It hides the panel when the player
 * leaves.
 */
using UnityEngine;

public class TriggerBuildingResourcePanel : MonoBehaviour
{
    private UpdateResourceText updateResourceText;
    private BuildingScript buildingScript;

    void Start()
    {
        updateResourceText = GameObject.FindGameObjectWithTag("GameController").GetComponent<UIElements>().BuildingResourcePanel.GetComponent<UpdateResourceText>();
        buildingScript = GetComponent<BuildingScript>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Once resourcesUsed is set, entering the trigger shows nothing.
            if (buildingScript.resourcesUsed) return;

            // Types absent from the building's dictionary are shown as 0; the Metal count goes
            // into the panel's ore slot.
            var wood = 0;
            var stone = 0;
            var ore = 0;

            if (buildingScript.GetResources().ContainsKey(GlobalInventory.ResourceType.Wood))
                wood = buildingScript.GetResources()[GlobalInventory.ResourceType.Wood];
            if (buildingScript.GetResources().ContainsKey(GlobalInventory.ResourceType.Stone))
                stone = buildingScript.GetResources()[GlobalInventory.ResourceType.Stone];
            if (buildingScript.GetResources().ContainsKey(GlobalInventory.ResourceType.Metal))
                ore = buildingScript.GetResources()[GlobalInventory.ResourceType.Metal];

            updateResourceText.UpdateText(wood, stone, ore);    
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Exit hides the panel whether or not it was filled on entry.
        if (other.tag == "Player")
        {
            updateResourceText.Disable();
        }
    }
}
