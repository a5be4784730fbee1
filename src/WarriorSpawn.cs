/*
 * Keeps at most one warrior alive at the spawn point by paying 20 food from the GlobalInventory on
 * the object tagged "GameController" once waitTime passes. Payment happens even when a warrior
 * already exists, and a shortage of food destroys the existing warrior.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarriorSpawn : MonoBehaviour
{
    public float waitTime = 120f;
    private float _counter = 0f;
    
    private GlobalInventory _globalInventory;

    GameObject lastCreated;
    public GameObject warriorTemplate;
    public Transform spawn;
    // Update is called once per frame
    void Update()
    {
        _counter += Time.deltaTime;
        // The timer resets only after a successful payment, so while food is short Spawn runs
        // every frame once waitTime has passed.
        if (_counter > waitTime)
        {
            Spawn();
        }
    }

    public void Spawn()
    {
        // The inventory is looked up by tag on first use and then cached.
        if (_globalInventory == null)
        {
            _globalInventory =
                GameObject.FindGameObjectWithTag("GameController").GetComponent<GlobalInventory>();
        }

        if (_globalInventory.hasEnough(GlobalInventory.ResourceType.Food, 20))
        {
            // A new warrior is created only when none exists, yet the 20 food is still charged
            // each interval to keep the current one.
            if (lastCreated == null)
            {
                lastCreated = Instantiate(warriorTemplate, spawn.position, spawn.rotation);
            }
            _globalInventory.Remove(GlobalInventory.ResourceType.Food, 20);
            _counter = 0f;
        }
        else if(lastCreated != null)
        {
            Destroy(lastCreated);
        }
    }
}
