/*
 * Colors a building preview as blocked or placeable and reports placeability to the parent
 * BuildingScript. It counts overlapping colliders with obstacle tags: the first one entering
 * blocks the preview, and only the last one leaving frees it again. Place switches the preview to
 * the placed material.
 */
using UnityEngine;

public class ColorTemplateBuilding : MonoBehaviour
{
    public float alpha = 0.5f;

    private Renderer _renderer;
    private BuildingScript _buildingScript;

    /// <summary>
    /// Number of obstacle-tagged colliders overlapping the preview right now.
    /// </summary>
    private int _counter;

    public Material BlockedMaterial;
    public Material PlaceableMaterial;
    public Material PlacedMaterial;

    void Start()
    {
        // Requires a BuildingScript on the parent object.
        _buildingScript = transform.parent.gameObject.GetComponent<BuildingScript>();
        ColorObject(true);
        _buildingScript.SetPlaceable(true);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Obstacle") || other.CompareTag("Tree") || other.CompareTag("FishingArea") || other.CompareTag("ExhaustedRock") || other.CompareTag("BuildingModel") || other.CompareTag("BuildingTemplate"))
        {
            // With two trees overlapping, the count goes 1 then 2; after one tree leaves it is 1,
            // so the preview stays blocked.
            if (_counter == 0)
            {
                ColorObject(false);
                _buildingScript.SetPlaceable(false);
            }
            _counter++;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Obstacle") || other.CompareTag("Tree") || other.CompareTag("FishingArea") || other.CompareTag("ExhaustedRock") || other.CompareTag("BuildingModel") || other.CompareTag("BuildingTemplate"))
        {
            _counter--;
            if (_counter == 0)
            {
                ColorObject(true);
                _buildingScript.SetPlaceable(true);
            }
         }
    }

    private void ColorObject(bool placeable)
    {
        var color = placeable ? PlaceableMaterial : BlockedMaterial;
        // The renderer is fetched on first use, whichever method needs it first.
        if (!_renderer)
        {
            _renderer = GetComponent<Renderer>();
        }

        _renderer.material = color;
    }

    public void Place()
    {
        if (!_renderer)
        {
            _renderer = GetComponent<Renderer>();
        }

        _renderer.material = PlacedMaterial;
    }
}
