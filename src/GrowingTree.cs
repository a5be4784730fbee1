/*
 * Moves a tree through three visual stages, each a child object with its own Resource. Update
 * advances a timer and calls Grow every maxGrowingingTime seconds. Grow moves Planted to Growing
 * and Growing to GrownUp by swapping which child is active, but only while the current stage's
 * resource is untouched. Exhausting any stage's resource destroys the whole tree through the
 * callback registered in Start.
 */
using Assets.Scripts.Interfaces;
using UnityEngine;

public class GrowingTree : MonoBehaviour, ICallbackOnResourceExhausted
{
    public enum Stance
    {
        Planted,
        Growing,
        GrownUp
    }

    public float maxGrowingingTime = 150;
    private float _growingCounter;

    private Resource _growingResource;
    private Resource _plantedResource;
    private Resource _grownUpResource;

    public GameObject planted;
    public GameObject growing;
    public GameObject grownUp;

    public Stance currentStance;
    void Start()
    {
        _plantedResource = planted.GetComponent<Resource>();
        _growingResource = growing.GetComponent<Resource>();
        _grownUpResource = grownUp.GetComponent<Resource>();

        _plantedResource.SetCallbackOnResourceExhausted(this);
        _growingResource.SetCallbackOnResourceExhausted(this);
        _grownUpResource.SetCallbackOnResourceExhausted(this);


        // Only the child matching the preset stance is shown. Planted, like any value other than
        // Growing or GrownUp, goes through default and is set to Planted.
        switch (currentStance)
        {
            default:
                currentStance = Stance.Planted;
                planted.SetActive(true);
                growing.SetActive(false);
                grownUp.SetActive(false);
                break;
            case Stance.Growing:
                planted.SetActive(false);
                growing.SetActive(true);
                grownUp.SetActive(false);
                break;
            case Stance.GrownUp:
                planted.SetActive(false);
                growing.SetActive(false);
                grownUp.SetActive(true);
                break;

        }
    }

    void Update()
    {

        _growingCounter += Time.deltaTime;
        // The timer keeps cycling in GrownUp as well, where Grow changes nothing.
        if (_growingCounter > maxGrowingingTime)
        {
            _growingCounter = 0;
            Grow();
        }
    }

    /// <summary>
    /// A stage counts as mined whenever its Amount differs from MaxAmount; for example, 8 left out
    /// of 10 blocks growth.
    /// </summary>
    public bool wasMined()
    {
        switch (currentStance)
        {
            case Stance.Planted:
                return _plantedResource.MaxAmount != _plantedResource.Amount;
            case Stance.Growing:
                return _growingResource.MaxAmount != _growingResource.Amount;
            case Stance.GrownUp:
                return _grownUpResource.MaxAmount != _grownUpResource.Amount;
            default:
                return false;
        }
    }
    public void Grow()
    {
        // A mined stage keeps its stance; the timer has already reset, so the next attempt comes
        // one full period later.
        if (wasMined())
        {
            return;
        }
        switch (currentStance)
        {
            case Stance.Planted:
                currentStance = Stance.Growing;
                planted.SetActive(false);
                growing.SetActive(true);
                break;
            case Stance.Growing:
                currentStance = Stance.GrownUp;
                growing.SetActive(false);
                grownUp.SetActive(true);
                break;

        }
    }

    public void OnResourceExhausted()
    {
        Destroy(gameObject);
    }
}
