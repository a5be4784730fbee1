using UnityEngine;
using UnityEngine.UI;

public class UiHealth : MonoBehaviour
{
    public Image progressBar;
    private Stats _playerStats;
    
    private void Start()
    {                
        _playerStats = GameObject.FindGameObjectWithTag("Player").GetComponent<Stats>();
    }
    // Update is called once per frame
    private void Update()
    {
        // The float cast keeps the fraction: 45 health of 100 fills 0.45 of the bar.
        var percentage = (float)_playerStats.health / _playerStats.maxHealth;
        progressBar.fillAmount = percentage;
    }
}
