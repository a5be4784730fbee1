/*
 * Pause panel that selects its default button a frame after being enabled and, on quit, loads the
 * "MainMenu" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class PauseScreen : MonoBehaviour
{
    public GameObject defaultButton;

    private void OnEnable()
    {
        StartCoroutine(SetDefaultButton());
    }

    private IEnumerator SetDefaultButton()
    {
        EventSystem.current.SetSelectedGameObject(null);
        yield return null;
        EventSystem.current.SetSelectedGameObject(defaultButton);
    }
    public void OnQuit()
    {
        SceneManager.LoadScene("MainMenu");
        // The time scale returns to 1 so the loaded scene runs at normal speed, whatever scale was
        // set before.
        Time.timeScale = 1;
    }
}
