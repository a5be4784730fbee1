/*
 * Keeps a count per resource type in a dictionary exposed through Singleton, with one capacity
 * limit summed over all types. Add clips each gain to the remaining space, hasEnough compares
 * counts, and Remove subtracts with a floor at zero. Each of these changes posts a message through
 * UiLastEvents. Because Unity cannot serialize a Dictionary, two parallel lists mirror it before
 * serialization and rebuild it afterwards. The infiniteResources flag makes hasEnough always pass
 * and turns Add into a no-op.
 */
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class GlobalInventory : MonoBehaviour, ISerializationCallbackReceiver
{
    [System.Serializable]
    public enum ResourceType
    {
        Wood,
        Food,
        Stone,
        Metal,
        Ore,
        WoodSwords,
        MetalSword,
        Bows,
        Arrows
    }

    /// <summary>
    /// Assigned only in Start, so it is null for any caller that runs before this object's Start.
    /// </summary>
    public static GlobalInventory Singleton
    {
        get; private set;
    }


    [SerializeField]
    private List<ResourceType> _keys = new List<ResourceType>();
    [SerializeField]
    private List<int> _values = new List<int>();

    public Dictionary<ResourceType, int> resourceDictionary;

    public int maxInventorySpace = 50;

    public bool infiniteResources = false;

    /// <summary>
    /// Capacity counts units, not distinct types. For example, 20 wood plus 15 food uses 35 of the
    /// default 50.
    /// </summary>
    private static int GetSpaceOfDictionary(Dictionary<ResourceType, int> newResources)
    {
        int usedSpace = 0;
        foreach (var resource in newResources)
        {
            usedSpace += resource.Value;
        }

        return usedSpace;
    }

    public void OnBeforeSerialize()
    {
        _keys.Clear();
        _values.Clear();
        foreach (var resourceDictionaryValue in resourceDictionary)
        {
            _keys.Add(resourceDictionaryValue.Key);
            _values.Add(resourceDictionaryValue.Value);
        }
    }
    public void OnAfterDeserialize()
    {
        resourceDictionary = new Dictionary<ResourceType, int>();
        // Using the shorter list's length keeps mismatched lists from indexing out of range. A
        // duplicate key would make Dictionary.Add throw.
        var count = System.Math.Min(_keys.Count, _values.Count);
        for (var i = 0; i != count; ++i)
            resourceDictionary.Add(_keys[i], _values[i]);
    }

    void Start()
    {
        Singleton = this;
        // Replaces anything rebuilt from serialization with all nine types at zero. The indexers
        // in this class depend on every type being present, since a missing key throws
        // KeyNotFoundException.
        resourceDictionary = new Dictionary<ResourceType, int>
            { { ResourceType.Wood , 0}, {ResourceType.Food, 0}, {ResourceType.Stone, 0}, {ResourceType.Ore, 0}, {ResourceType.Metal, 0}, 
                {ResourceType.WoodSwords, 0}, {ResourceType.MetalSword, 0}, {ResourceType.Bows, 0}, {ResourceType.Arrows, 0}};
    }

    private void UiUpdate(ResourceType type, int amount, bool reduced)
    {
        var typename = type.ToString();
        string resultMessage;
        if (reduced)
            resultMessage = "Used " + amount + " " + typename;
        else
            resultMessage = "Received " + amount + " " + typename;

        UiLastEvents.AddEvent(resultMessage);
    }

    public bool hasEnough(ResourceType type, int amount)
    {
        if (infiniteResources)
            return true;
        
        return resourceDictionary[type] >= amount;
    }

    public bool hasEnough(Dictionary<ResourceType, int> requestedResources)
    {
        if (infiniteResources)
            return true;

        foreach (var requestedItem in requestedResources)
        {
            if (resourceDictionary[requestedItem.Key] < requestedItem.Value)
            {
                return false;
            }
        }

        return true;
    }

    public void Add(ResourceType type, int amount)
    {
        if (infiniteResources)
            return;

        // With max 50 and 45 used, Add(Food, 10) adds and reports only 5. When amount equals
        // freeSpace, the else branch still adds the full amount.
        var freeSpace = maxInventorySpace - GetSpaceOfDictionary(resourceDictionary);
        if (freeSpace > 0)
        {
            if (freeSpace > amount)
            {
                resourceDictionary[type] += amount;
                UiUpdate(type, amount, false);
            }
            else
            {
                resourceDictionary[type] += freeSpace;
                UiUpdate(type, freeSpace, false);
            }
        }
        else
        {
            // When the inventory is full, nothing is added and only this message is posted.
            UiLastEvents.AddEvent("No Space left for new Resources");
        }
    }

    public void Add(Dictionary<ResourceType, int> requestedResources)
    {
        if (infiniteResources)
            return;

        // Each entry goes through the single-type Add, so space is used up in dictionary order and
        // later entries may be cut short.
        foreach (var requestedItem in requestedResources)
        {
            Add(requestedItem.Key, requestedItem.Value);
        }

    }

    public void Remove(Dictionary<ResourceType, int> requestedResources)
    {
        foreach (var requestedItem in requestedResources)
        {
            resourceDictionary[requestedItem.Key] -= requestedItem.Value;
            if (resourceDictionary[requestedItem.Key] < 0)
                resourceDictionary[requestedItem.Key] = 0;

            // The message reports the requested amount even when the stored count was floored at
            // zero.
            UiUpdate(requestedItem.Key, requestedItem.Value, true);
        }

    }
    public void Remove(ResourceType type, int amount)
    {
        resourceDictionary[type] -= amount;
        if (resourceDictionary[type] < 0)
            resourceDictionary[type] = 0;
        UiUpdate(type, amount, true);
    }
}
