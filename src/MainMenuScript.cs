/*
 * Main menu that loads the scene named "Game" on start or quits the application. It can also swap
 * itself for the Controls or Credits panel by activating that panel and deactivating itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    public GameObject Credits;
    public GameObject Controls;
    public GameObject defaultButton;

    private void OnEnable()
    {
        StartCoroutine(SetDefaultButton());
    }

    private IEnumerator SetDefaultButton()
    {
        EventSystem.current.SetSelectedGameObject(null);
        // Waiting briefly before reselecting lets the cleared selection take effect, so the
        // default button is selected on every enable.
        yield return new WaitForSeconds(0.001f);
        EventSystem.current.SetSelectedGameObject(defaultButton);
    }


    public void OnStart()
    {
        SceneManager.LoadScene("Game");
    }
    public void OnControls()
    {
        Controls.SetActive(true);
        gameObject.SetActive(false);
    }
    public void OnCredits()
    {
        Credits.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnQuit()
    {
        Application.Quit();
    }
}
