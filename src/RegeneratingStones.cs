/*
 * Toggles between a mineable resource object and an exhausted object. At Start it registers itself
 * as the Resource's exhaustion callback and picks the active object from IsEmpty.
 * OnResourceExhausted swaps to the exhausted object. Regenerate swaps back and refills the
 * Resource to its MaxAmount.
 */
using Assets.Scripts.Interfaces;
using UnityEngine;

public class RegeneratingStones : MonoBehaviour, ICallbackOnResourceExhausted
{
    public GameObject MineableResourceGameObject;
    public GameObject ExhaustedResourceGameObject;

    private Resource _resource;

    private void Start()
    {
        // The Resource sits on the mineable object, and the reference is kept while that object is
        // deactivated.
        _resource = MineableResourceGameObject.GetComponent<Resource>();
        _resource.SetCallbackOnResourceExhausted(this);
        if (_resource.IsEmpty())
        {
            ExhaustedResourceGameObject.SetActive(true);
            MineableResourceGameObject.SetActive(false);
        }
        else
        {
            ExhaustedResourceGameObject.SetActive(false);
            MineableResourceGameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Called from ICallbackOnResourceExhausted.
    /// </summary>
    public void OnResourceExhausted()
    {
        ExhaustedResourceGameObject.SetActive(true);
        MineableResourceGameObject.SetActive(false);
    }
    /// <summary>
    /// Disables the exhausted object, enables the mineable resource object
    /// and triggers the regeneration of the resource.
    /// </summary>
    public void Regenerate()
    {
        ExhaustedResourceGameObject.SetActive(false);
        MineableResourceGameObject.SetActive(true);
        _resource.Regenerate();
    }
}
