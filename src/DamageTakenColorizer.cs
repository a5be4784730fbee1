/*
 * Flashes a renderer with damageMaterial each time OnDamageTaken is called. It uses
 * objectToColorize's renderer when one is set, otherwise this object's own. Each blink swaps in
 * the damage material and back, delay seconds apart, repeated blinkCount times. It swaps either
 * the single material or every material slot, depending on multiMaterials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageTakenColorizer : MonoBehaviour
{
    public GameObject objectToColorize;
    public Material damageMaterial;

    public float delay = 0.2f;
    public int blinkCount = 1;

    private Renderer _renderer;

    private Material _defaultMaterial;
    private Material[] _defaultMaterials;
    private Material[] _damageMaterials;

    public bool multiMaterials;

    // Start is called before the first frame update
    void Start()
    {
        if (objectToColorize)
        {
            _renderer = objectToColorize.GetComponent<Renderer>();
        }
        else
        {
            _renderer = GetComponent<Renderer>();
        }

        // The normal materials are captured once here and restored after each blink.
        _defaultMaterial = _renderer.material;

        _defaultMaterials = _renderer.materials;
        // One damage entry per material slot, so every slot flashes together.
        _damageMaterials = new Material[_defaultMaterials.Length];
        for (int i = 0; i < _defaultMaterials.Length; i++)
        {
            _damageMaterials[i] = damageMaterial;
        }
    }

    IEnumerator TakeDamageSingleMat()
    {
        // Each blink lasts two delays: with a delay of 0.2 and a blinkCount of 3, the flash
        // sequence takes 1.2 seconds.
        for (int i = 0; i < blinkCount; i++)
        {
            _renderer.material = damageMaterial;
            yield return new WaitForSeconds(delay);
            _renderer.material = _defaultMaterial;
            yield return new WaitForSeconds(delay);
        }
    }

    IEnumerator TakeDamageMultiMat()
    {
        for (int i = 0; i < blinkCount; i++)
        {
            _renderer.materials = _damageMaterials;
            yield return new WaitForSeconds(delay);
            _renderer.materials = _defaultMaterials;
            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Each call starts its own coroutine, so hits that come close together run flash sequences
    /// side by side.
    /// </summary>
    public void OnDamageTaken()
    {
        if (multiMaterials)
        {
            StartCoroutine(TakeDamageMultiMat());
        }
        else
        {
            StartCoroutine(TakeDamageSingleMat());
        }
    }


}
