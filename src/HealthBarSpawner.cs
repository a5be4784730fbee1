/*
 * Creates a health bar from a template above its object and keeps it in step with the Stats on the
 * same object. Stats calls back OnHealthChanged whenever health changes.
 */
using Assets.Scripts.Interfaces;
using UnityEngine;

public class HealthBarSpawner : MonoBehaviour, IOnHealthChanged
{
    private GameObject _healthBarObject;
    private Transform _camera;
    private Stats _stats;

    private HealthBar _healthBar;

    public GameObject HealthBarTemplate;

    public float yOffset = 2.5f;
    public float scale = 1;
    void Start()
    {
        _camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        _stats = GetComponent<Stats>();
        _stats.SetIOnHealthChanged(this);

        _healthBarObject = Instantiate(HealthBarTemplate, transform);
        _healthBarObject.transform.localPosition = Vector3.up * yOffset;
        _healthBar = _healthBarObject.GetComponent<HealthBar>();
        _healthBarObject.transform.localScale = Vector3.one * scale;
        
        // Called once here so the bar matches the current health before any change arrives.
        OnHealthChanged();
    }

    void Update()
    {
    }

    public void OnHealthChanged()
    {
        // For example, 30 health out of 120 gives 0.25 as the bar's x scale.
        float newValue = (float)_stats.health / _stats.maxHealth;
        _healthBar.SetPercentage(newValue);
    }
}
