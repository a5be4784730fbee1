/*
 * Ends the game when either the player or the city hall reports death through IOnDeath. It freezes
 * time, shows the game-over screen with the count of defeated enemies, then waits for Submit to
 * load the main menu and restore time scale.
 */
using Assets.Scripts.Interfaces;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour, IOnDeath
{
    private bool gameOver;
    private int enemiesDefeated;

    public TextMeshProUGUI text;
    public GameObject cityHall;


    void Start()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Stats>().SetIOnDeath(this);
        cityHall.GetComponent<Stats>().SetIOnDeath(this);
    }

    private void Update()
    {
        // Input is still read while timeScale is 0, so Submit works on the frozen game-over
        // screen.
        if (gameOver && Input.GetButtonDown("Submit"))
        {
            SceneManager.LoadScene("MainMenu");
            //restore time scale
            Time.timeScale = 1;
        }
    }

    public void OnDeath()
    {
        gameOver = true;
        Time.timeScale = 0;
        GetComponent<UIElements>().GameOverScreen.SetActive(true);
        text.SetText("Enemied defeated: " + enemiesDefeated);
    }

    public void EnemyDefeated(){
        enemiesDefeated++;
    }

}
