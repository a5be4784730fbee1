/*
 * Credits panel that selects its default button each time it is enabled and, on back, reactivates
 * the main menu and hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class CreditsScript : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject defaultButton;

    private void OnEnable()
    {
        StartCoroutine(SetDefaultButton());
    }

    private IEnumerator SetDefaultButton()
    {
        EventSystem.current.SetSelectedGameObject(null);
        // A tiny timed wait pushes the reselection past the moment the selection was cleared, so
        // the default button ends up selected.
        yield return new WaitForSeconds(0.001f);
        EventSystem.current.SetSelectedGameObject(defaultButton);
    }
    public void OnBack()
    {
        MainMenu.SetActive(true);
        gameObject.SetActive(false);
    }
}
