/*
 * Holds a finite amount of one resource type, which mining moves into the GlobalInventory found
 * under the GameController tag. Mine caps each take at what is left and fires the exhaustion
 * callback when the amount reaches zero. It fires the mined callback after every take that found
 * something left; Regenerate restores MaxAmount.
 */
using Assets.Scripts.Interfaces;
using UnityEngine;

public class Resource : MonoBehaviour
{
    public int MaxAmount = 100;
    public int Amount = 100;

    private GlobalInventory _globalInventory;
    private ICallbackOnResourceExhausted _onResourceExhausted;
    private IOnMined _onMined;
    public GlobalInventory.ResourceType ResourceType;

    private void Start()
    {
        _globalInventory = GameObject.FindGameObjectWithTag("GameController").GetComponent<GlobalInventory>();
    }

    public void Mine(int mineAmount)
    {
        // An empty resource returns before either callback, so further hits add nothing and notify
        // no one.
        if (Amount == 0)
        {
            return;
        }


        if (Amount > mineAmount)
        {
            Amount -= mineAmount;
            if (_globalInventory != null)
            {
                _globalInventory.Add(ResourceType, mineAmount);
            }
        }
        else
        {
            // The last take gives only what is left: with Amount 3 and mineAmount 5, 3 go to the
            // inventory and Amount becomes 0.
            if (_globalInventory != null)
            {
                _globalInventory.Add(ResourceType, Amount);
            }
            Amount = 0;
            _onResourceExhausted?.OnResourceExhausted();
        }

        _onMined?.OnMined();
    }
    public void Regenerate()
    {
        Amount = MaxAmount;
    }
    public bool IsFull()
    {
        return MaxAmount == Amount;
    }
    /// <summary>
    /// True while something, but not all, remains.
    /// </summary>
    public bool IsPartlyMined()
    {
        return Amount > 0 && Amount < MaxAmount;
    }
    public bool IsEmpty()
    {
        return Amount == 0;
    }
    public void SetCallbackOnResourceExhausted(ICallbackOnResourceExhausted callback)
    {
        _onResourceExhausted = callback;
    }

    public void SetOnMined(IOnMined callback)
    {
        _onMined = callback;
    }
}
