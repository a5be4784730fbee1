/*
 * Adds amount of the chosen resource type to the GlobalInventory on the GameController object each
 * time more than waitTime seconds have passed.
 */
using UnityEngine;

public class AutomaticResourcesFarm : MonoBehaviour
{
    public float waitTime = 60;
    public int amount = 50;

    private GlobalInventory _globalInventory;
    private float _counter;
    public GlobalInventory.ResourceType type;

    private void Start()
    {
        _globalInventory = GameObject.FindGameObjectWithTag("GameController").GetComponent<GlobalInventory>();
    }
    
    private void Update()
    {
        _counter += Time.deltaTime;
        if(_counter > waitTime)
        {
            GetResources();
        }
    }

    private void GetResources()
    {
        // Resetting to 0 drops the time past waitTime, so each payout comes a little more than
        // waitTime seconds after the previous one.
        _counter = 0;
        _globalInventory.Add(type, amount);
    }


}
