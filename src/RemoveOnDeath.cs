/*
 * Registers as the death receiver of the Stats on this object and destroys the object when death
 * is reported.
 */
using Assets.Scripts.Interfaces;
using UnityEngine;

public class RemoveOnDeath : MonoBehaviour, IOnDeath
{
    private void Start()
    {
        GetComponent<Stats>().SetIOnDeath(this);
    }
    public void OnDeath()
    {
        Destroy(gameObject);
    }
}
