/*
 * Forge menu that turns inventory resources into crafted items through fixed recipes. Each Create
 * method builds a cost dictionary and asks GlobalInventory whether it is covered. Only then does
 * it remove the cost and add the product, so an unaffordable recipe changes nothing and shows no
 * message. Opening selects the default button a frame after clearing the selection. Cancel hides
 * the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ForgeScript : MonoBehaviour
{
    public GameObject defaultButton;

    private GlobalInventory _globalInventory;
    private Interact _interact;

    void Start()
    {
        _globalInventory = GameObject.FindGameObjectWithTag("GameController").GetComponent<GlobalInventory>();
        _interact = GameObject.FindGameObjectWithTag("Player").GetComponent<Interact>();
    }
    private void OnEnable()
    {
        StartCoroutine(SetDefaultButton());
    }

    private IEnumerator SetDefaultButton()
    {
        EventSystem.current.SetSelectedGameObject(null);
        yield return null;
        EventSystem.current.SetSelectedGameObject(defaultButton);
    }

    void Update()
    {
        // Cancel lifts the pause on the player's Interact component before hiding, so the player
        // regains control when the menu closes.
        if (Input.GetButtonDown("Cancel"))
        {
            _interact.Pause = false;
            gameObject.SetActive(false);
        }
    }


    public void CreateArrow()
    {
        // Recipe: 2 wood and 1 metal make 2 arrows.
        var materialsNeeded = new Dictionary<GlobalInventory.ResourceType, int>();
        materialsNeeded.Add(GlobalInventory.ResourceType.Wood, 2);
        materialsNeeded.Add(GlobalInventory.ResourceType.Metal, 1);
        if (_globalInventory.hasEnough(materialsNeeded))
        {
            _globalInventory.Remove(materialsNeeded);
            _globalInventory.Add(GlobalInventory.ResourceType.Arrows, 2);
        }
    }
    public void CreateSword()
    {
        // Recipe: 20 metal make one metal sword.
        var materialsNeeded = new Dictionary<GlobalInventory.ResourceType, int>();
        materialsNeeded.Add(GlobalInventory.ResourceType.Metal, 20);
        if (_globalInventory.hasEnough(materialsNeeded))
        {
            _globalInventory.Remove(materialsNeeded);
            _globalInventory.Add(GlobalInventory.ResourceType.MetalSword, 1);
        }
    }

    public void CreateMetal()
    {
        // Recipe: 1 stone and 1 wood make 1 metal.
        var materialsNeeded = new Dictionary<GlobalInventory.ResourceType, int>();
        materialsNeeded.Add(GlobalInventory.ResourceType.Stone, 1);
        materialsNeeded.Add(GlobalInventory.ResourceType.Wood, 1);
        if (_globalInventory.hasEnough(materialsNeeded))
        {
            _globalInventory.Remove(materialsNeeded);
            _globalInventory.Add(GlobalInventory.ResourceType.Metal, 1);
        }
    }
}
