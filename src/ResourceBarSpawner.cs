/*
 * Gives a resource a floating bar. At Start it spawns the bar template as a child raised by
 * yOffset and registers for mined callbacks. After each mine it sets the bar to the fraction of
 * MaxAmount left.
 */
using Assets.Scripts.Interfaces;
using UnityEngine;

public class ResourceBarSpawner : MonoBehaviour, IOnMined
{
    public GameObject HealthBarTemplate;
    public float yOffset = 10f;

    private GameObject _healthBarObject;
    private Transform _camera;
    private Resource _resource;
    private HealthBar _healthBar;

    void Start()
    {
        _camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        _resource = GetComponent<Resource>();
        _resource.SetOnMined(this);
        // Parenting the bar to this transform keeps it above the resource if the resource moves.
        _healthBarObject = Instantiate(HealthBarTemplate, transform);
        _healthBarObject.transform.localPosition = Vector3.up * yOffset;
        _healthBar = _healthBarObject.GetComponent<HealthBar>();
    }

    void Update()
    {
    }

    public void OnMined()
    {
        // Gives the fraction of MaxAmount left, e.g. 30 of 100 gives 0.3. The float cast avoids
        // integer division, which would give 0.
        var percentageLeft = (float)_resource.Amount / _resource.MaxAmount;
        _healthBar.SetPercentage(percentageLeft);
    }
}
