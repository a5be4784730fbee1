/*
 * Lets the player pick a building from the build window, spawns its preview in front of this
 * object, and places it on interact. OnBuildingSelected stores the chosen template, creates the
 * preview and starts a timer. Interact places the preview only after at least 0.5 seconds have
 * been counted. Once Place succeeds, the reference is cleared and a new selection can start.
 */
using Assets.Scripts.Interfaces;
using UnityEngine;

public class CreateBuilding : MonoBehaviour, IOnBuildingSelected
{

    private BuildingTemplates _buildableBuildings;
    private UpdateResourceText _buildingResourcePanel;
    private BuildCreationMenu _buildingWindow;

    private GameObject _buildingToPlace;
    private BuildingScript _building;
    private BuildingTemplates.Building _buildingTemplate;

    /// <summary>
    /// Time since selection; it grows only while _count is true.
    /// </summary>
    private float _waitTime;
    private bool _count;
    
    void Start()
    {
        _buildableBuildings = GameObject.FindGameObjectWithTag("GameController").GetComponent<BuildingTemplates>();     
        _buildingResourcePanel = GameObject.FindGameObjectWithTag("GameController").GetComponent<UIElements>().BuildingResourcePanel.GetComponent<UpdateResourceText>();
        _buildingWindow = GameObject.FindGameObjectWithTag("GameController").GetComponent<UIElements>().BuilingWindow.GetComponent<BuildCreationMenu>();
    }

    void Update()
    {
        if (_count)
        {
            _waitTime += Time.deltaTime;
        }
    }
    
    /// <summary>
    /// Function to let the player create new Buildings.
    /// </summary>
    private void CreateNewBuilding()
    {
        // The offset is applied along this object's local axes, so an Offset of (0, 0, 2) puts the
        // preview 2 units ahead. It is parented here, so it follows this object until Place
        // detaches it.
        _buildingToPlace = Instantiate(_buildingTemplate.building, transform.position + transform.forward * _buildingTemplate.Offset.z + transform.up * _buildingTemplate.Offset.y + transform.right * _buildingTemplate.Offset.x, transform.rotation, transform);
        _building = _buildingToPlace.GetComponent<BuildingScript>();
        
        // Setting the cost here means BuildingScript.GetResources does not have to look it up by
        // name.
        _building.SetResourceCost(new System.Collections.Generic.Dictionary<GlobalInventory.ResourceType, int>
            {
                {GlobalInventory.ResourceType.Wood, _buildingTemplate.Wood},
                {GlobalInventory.ResourceType.Metal, _buildingTemplate.Metal},
                {GlobalInventory.ResourceType.Stone, _buildingTemplate.Stone}
            }
        );

        // Only the preview model is shown until construction completes.
        _building.realBuilding.SetActive(false);
        _building.templateBuilding.SetActive(true);

    }

    /// <summary>
    /// Function to place a building.
    /// </summary>
    private void PlaceBuilding()
    {
        // A failed Place keeps the preview and the timer, so the player can move and try again.
        if (_building.Place())
        {
            _buildingToPlace = null;
            _count = false;
        }
    }

    #region Interactions

    public void Interact()
    {
        if (_buildingToPlace != null && _waitTime >= 0.5f)
        {
            PlaceBuilding();
        }
    }

    public void Cancel()
    {
        if (_buildingToPlace != null)
        {
            // Destroy takes effect at the end of the frame; after that, Unity's null check makes
            // _buildingToPlace compare equal to null.
            Destroy(_buildingToPlace);
        }
    }

    public void OpenBuildSelection()
    {
        _buildingWindow.OpenSelectionWindow(this);
        _count = false;              //Klick in Select öffnet sich direkt und schließt wieder
    }

    public void CloseBuildSelection()
    {
        _buildingWindow.CloseSelectionWindow();
    }
    
    public bool IsBuildingSelected() => _buildingToPlace != null;
    #endregion

    #region OnBuildingSelected
    /// <summary>
    /// The timer is reset after the preview has been created, so the 0.5 second wait starts from
    /// selection.
    /// </summary>
    public void OnBuildingSelected(BuildingTemplates.Building toCreate)
    {
        _buildingTemplate = toCreate;
        CreateNewBuilding();
        _waitTime = 0;
        _count = true;
    }

    public void OnBuildingCanceld()
    {
    }
    
    #endregion
}
