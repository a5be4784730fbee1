using System.Collections;
using Assets.Scripts.Interfaces;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Building picker. Opening it stores who to notify, and every close path clears Interact.Pause.
/// </summary>
public class BuildCreationMenu : MonoBehaviour
{
    public GameObject defaultButton;

    private IOnBuildingSelected _callback;
    private BuildingTemplates _templates;
    private Interact _interact;

    void Start()
    {
        _templates = GameObject.FindGameObjectWithTag("GameController").GetComponent<BuildingTemplates>();
        _interact = GameObject.FindGameObjectWithTag("Player").GetComponent<Interact>();
    }
    private void OnEnable()
    {
        StartCoroutine(SetDefaultButton());
    }

    /// <summary>
    /// Clearing the selection and setting it again a frame later makes the default button the
    /// selected one every time the menu opens.
    /// </summary>
    private IEnumerator SetDefaultButton()
    {
        EventSystem.current.SetSelectedGameObject(null);
        yield return null;
        EventSystem.current.SetSelectedGameObject(defaultButton);
    }

    void Update()
    {
        // Cancel closes without a selection, tells the callback and leaves it set, unlike
        // CloseSelectionWindow.
        if (Input.GetButtonDown("Cancel"))
        {
            _callback?.OnBuildingCanceld();
            _interact.Pause = false;
            gameObject.SetActive(false);
        }
    }
    public void OpenSelectionWindow(IOnBuildingSelected callback)
    {
        _callback = callback;
        gameObject.SetActive(true);
    }

    public void CloseSelectionWindow()
    {
        if (gameObject.activeSelf)
        {
            _callback = null;
            if(_interact != null)
            {
                _interact.Pause = false;
            }
            
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The callback receives whatever FindBuildingWithName returns. A null callback is skipped, but
    /// the menu still closes.
    /// </summary>
    public void Selection(string selection)
    {
        var building = _templates.FindBuildingWithName(selection);
        _callback?.OnBuildingSelected(building);
        _interact.Pause = false;
        gameObject.SetActive(false);
    }
}
