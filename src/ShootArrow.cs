/*
 * Fires arrows taken from the ArrowHolder under the GameController tag, loading them from the
 * shared inventory in batches of ten.
 */
using Assets.Scripts;
using UnityEngine;

public class ShootArrow : MonoBehaviour
{
    public GameObject arrow;
    public Transform spawnPosition;

    public float shootPower = 20;
    private ArrowHolder _arrowHolder;

    private Stats _stats;
    private int _shootableArrows;
    private GlobalInventory _globalInventory;

    void Start()
    {
        _arrowHolder = GameObject.FindGameObjectWithTag("GameController").GetComponent<ArrowHolder>();
        _stats = GetComponent<Stats>();
        _globalInventory = GameObject.FindGameObjectWithTag("GameController").GetComponent<GlobalInventory>();
    }
    public void ShootNewArrow()
    {
        // When the loaded count is spent, 10 arrows move from the inventory; with fewer in stock a
        // message is posted and nothing fires. Example: 0 loaded and 25 in stock leaves 15 in
        // stock and 9 loaded after the shot.
        if (_shootableArrows <= 0)
        {
            if (_globalInventory.hasEnough(GlobalInventory.ResourceType.Arrows, 10))
            {
                _globalInventory.Remove(GlobalInventory.ResourceType.Arrows, 10);
                _shootableArrows = 10;
            }
            else
            {
                UiLastEvents.AddEvent("Not Enough Arrows. Need 10 Arrows at least.");
                return;
            }
        }

        var arrow = _arrowHolder.GetArrow();
        _shootableArrows--;

        arrow.transform.position = spawnPosition.position;
        arrow.transform.rotation = spawnPosition.rotation;
        // The arrow receives the shooter and the bow attack value from Stats.
        arrow.GetComponent<ArrowScipt>().SpawnArrow(gameObject, _stats.attackBow);
        // The impulse pushes along the arrow's negative forward axis, scaled by shootPower.
        arrow.GetComponent<Rigidbody>().AddForce(arrow.transform.forward * shootPower * -1, ForceMode.Impulse);
    }
}
