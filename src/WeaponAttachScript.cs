/*
 * Toggles six weapon objects so that at most one is visible. Each Attach method hides all of them
 * through DeactivateAll and then shows its own, and Detach only hides them all.
 */
using UnityEngine;

public class WeaponAttachScript : MonoBehaviour
{

    public GameObject Sword;
    public GameObject Bow;
    public GameObject Axe;
    public GameObject Pickaxe;
    public GameObject Hammer;
    public GameObject Rod;

    /// <summary>
    /// Every slot must be assigned; an unassigned one makes this throw, which stops Detach and
    /// every Attach call.
    /// </summary>
    private void DeactivateAll()
    {
        Sword.SetActive(false);
        Bow.SetActive(false);
        Axe.SetActive(false);
        Pickaxe.SetActive(false);
        Hammer.SetActive(false);
        Rod.SetActive(false);
    }

    public void Detach()
    {
        DeactivateAll();
    }
    
    public void AttachSword()
    {
        DeactivateAll();
        Sword.SetActive(true);
    }

    public void AttachBow()
    {
        DeactivateAll();
        Bow.SetActive(true);
    }

    public void AttachAxt()
    {
        DeactivateAll();
        Axe.SetActive(true);
    }

    public void AttachHammer()
    {
        DeactivateAll();
        Hammer.SetActive(true);
    }

    public void AttachPickaxe()
    {
        DeactivateAll();
        Pickaxe.SetActive(true);
    }

    public void AttachRod()
    {
        DeactivateAll();
        Rod.SetActive(true);
    }
}
