/*
 * Each time this screen is enabled it selects its default button for keyboard or controller
 * navigation. OnBack hides the screen and shows the main menu object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class UiControlScreen: MonoBehaviour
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
        // WaitForSeconds uses scaled time, so with timeScale 0 the coroutine never resumes and the
        // default button is never selected.
        yield return new WaitForSeconds(0.001f);
        EventSystem.current.SetSelectedGameObject(defaultButton);
    }
    public void OnBack()
    {
        MainMenu.SetActive(true);
        gameObject.SetActive(false);
    }
}
