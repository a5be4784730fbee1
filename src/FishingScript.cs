/*
 * Adds FoodAmountPerFishing food to the GlobalInventory on the object tagged GameController each
 * time FishingCompleted is called, so Start must have run first.
 */
using UnityEngine;

public class FishingScript : MonoBehaviour
{
    private GlobalInventory _globalInventory;
    public int FoodAmountPerFishing = 10;
    void Start()
    {
        _globalInventory = GameObject.FindGameObjectWithTag("GameController").GetComponent<GlobalInventory>();
    }

    public void FishingCompleted()
    {
        _globalInventory.Add(GlobalInventory.ResourceType.Food, FoodAmountPerFishing);
    }
}
