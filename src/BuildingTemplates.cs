/*
 * Holds building definitions set in the inspector (prefab, spawn offset and wood, stone and metal
 * cost) and looks them up by name.
 */
using UnityEngine;

public class BuildingTemplates : MonoBehaviour
{
    [System.Serializable]
    public struct Building
    {
        public string Name;
        public GameObject building;
        public Vector3 Offset;
        public int Wood;
        public int Stone;
        public int Metal;
    }
    public Building[] buildings;

    /// <summary>
    /// Matches Name exactly; an unknown name returns the first entry, and an empty array throws.
    /// </summary>
    public Building FindBuildingWithName(string name)
    {
        foreach(Building building in buildings)
        {
            if (building.Name == name) return building;
        }
        return buildings[0];
    }

}
