/*
 * Runs a building through placement, construction, repair and destruction. The cost comes from
 * CreateBuilding or from GetResources through SetResourceCost. Build and Repair take the whole
 * cost from GlobalInventory once, tracked by resourcesUsed, then heal Stats by the given amount on
 * each call. When Build brings health to max, the template is destroyed, the real model is shown
 * and the cost switches to a half-price repair cost. Stats reports damage and death back through
 * the two callbacks registered in Start.
 */
using Assets.Scripts.Interfaces;
using UnityEngine;
using System.Collections.Generic;

public class BuildingScript : MonoBehaviour, IOnDamageTaken, IOnDeath
{
    private GlobalInventory _globalInventory;
    private BuildingTemplates _buildingTemplates;
    private UpdateResourceText _updateResourceText;

    /// <summary>
    /// Cost that must be paid before building or repairing can progress; while it is null, Build
    /// and Repair do nothing.
    /// </summary>
    private Dictionary<GlobalInventory.ResourceType, int> _neededResources;

    private Stats _stats;
    private bool _placeable = true;

    public bool buildFinished = false;
    /// <summary>
    /// True once the current cost has been paid; later calls heal without charging again.
    /// </summary>
    public bool resourcesUsed = false;

    public GameObject realBuilding;
    public GameObject templateBuilding;
    public string buildingName;

    private Dictionary<GlobalInventory.ResourceType, int> _defaultRepairResources;

    void Start()
    {
        _stats = GetComponent<Stats>();
        _globalInventory = GameObject.FindGameObjectWithTag("GameController").GetComponent<GlobalInventory>();
        _buildingTemplates = GameObject.FindGameObjectWithTag("GameController").GetComponent<BuildingTemplates>();
        _updateResourceText = GameObject.FindGameObjectWithTag("GameController").GetComponent<UIElements>().BuildingResourcePanel.GetComponent<UpdateResourceText>();

        // Lets Stats call OnDamageTaken and OnDeath on this object.
        _stats.SetIOnDamageTaken(this);
        _stats.SetIOnDeath(this);
    }

    public void Repair(int amount)
    {
        // Repair only acts while health is below max.
        if (!IsDamaged() || _neededResources == null) return;
		
        if (!resourcesUsed && _globalInventory.hasEnough(_neededResources))
        {
            _globalInventory.Remove(_neededResources);
            resourcesUsed = true;
            _updateResourceText.Disable();

        }
        else if (!resourcesUsed)
        {
            UiLastEvents.AddEvent("Not enough Resources");
        }

        if (resourcesUsed)
        {
            _stats.GetHeal(amount);
        }
    }

    public bool Place()
    {
        if (buildFinished)
        {
            return false;
        }

        if (IsPlaceable())
        {
            // Detaching keeps the building where it is when its former parent moves; it is then
            // lowered by 0.01 units.
            transform.SetParent(null);
            transform.Translate(Vector3.up * -0.01f);
            templateBuilding.GetComponent<ColorTemplateBuilding>().Place();
            // Removing the colorizer stops later trigger overlaps from recoloring or blocking the
            // placed building.
            Destroy(templateBuilding.GetComponent<ColorTemplateBuilding>());
            templateBuilding.GetComponent<Collider>().isTrigger = false;

            return true;
        }
        else
        {
            UiLastEvents.AddEvent("Building cannot be placed here");
            return false;
        }
    }
    public void Build(int amount)
    {
        if (buildFinished)
        {
            return;
        }
        
        if (_neededResources == null) return;

        if (!resourcesUsed && _globalInventory.hasEnough(_neededResources))
        {
            _globalInventory.Remove(_neededResources);
            resourcesUsed = true;
            _updateResourceText.Disable();

        }
        else if (!resourcesUsed)
        {
            UiLastEvents.AddEvent("Not enough Resources");
        }

        if (resourcesUsed)
        {
            _stats.GetHeal(amount);

            // Completion needs health exactly equal to maxHealth, so the heals must reach the
            // maximum.
            if (_stats.health == _stats.maxHealth)
            {
                // From now on, Repair charges the halved cost made in SetResourceCost.
                _neededResources = _defaultRepairResources;
                Destroy(templateBuilding);
                realBuilding.SetActive(true);
                buildFinished = true;
                _updateResourceText.Disable();
            }
        }
    }


    public bool IsDamaged()
    {
        return _stats.health < _stats.maxHealth;
    }

    public bool IsPlaceable() => _placeable;
    public void SetPlaceable(bool placeable) => _placeable = placeable;

    public void SetResourceCost(Dictionary<GlobalInventory.ResourceType, int> resourceCost)
    {
        _neededResources = resourceCost;

        _defaultRepairResources = new Dictionary<GlobalInventory.ResourceType, int>();

        foreach(KeyValuePair<GlobalInventory.ResourceType, int> pair in resourceCost)
        {
            // Integer division rounds down: Wood 10, Stone 5, Metal 3 gives a repair cost of 5, 2
            // and 1, and a cost of 1 gives 0.
            _defaultRepairResources.Add(pair.Key, pair.Value / 2);
        }

        // Clears the paid flag so the next Build or Repair charges the new cost.
        resourcesUsed = false;
    }
    
    public Dictionary<GlobalInventory.ResourceType, int> GetResources()
    {

        if(_neededResources == null)
        {
            // An unknown buildingName gives the first template, because FindBuildingWithName falls
            // back to index 0.
            var buildingTemplate = _buildingTemplates.FindBuildingWithName(buildingName);

            SetResourceCost(new Dictionary<GlobalInventory.ResourceType, int>
            {
                {GlobalInventory.ResourceType.Wood, buildingTemplate.Wood},
                {GlobalInventory.ResourceType.Stone, buildingTemplate.Stone},
                {GlobalInventory.ResourceType.Metal, buildingTemplate.Metal}
            });
        }
         
        return _neededResources;
    }

    public void OnDamageTaken()
    {
        // The paid flag is cleared only when HasFullLife returns true; otherwise the earlier
        // payment still covers Repair.
        if (_stats.HasFullLife() == true)
        {
            resourcesUsed = false;
        }
    }

    public void OnDeath()
    {
        Destroy(gameObject);
    }
}
