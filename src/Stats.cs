/*
 * Holds attack and health values and reports damage, healing and death to registered receivers,
 * one per interface; each setter replaces the previous receiver. GetDamage clamps health at 0.
 * When the object is tagged "Damageable", it also calls EnemyDefeated on GameOver. It then
 * notifies death, the colorizer and the health receiver in that order.
 */
using Assets.Scripts.Interfaces;
using UnityEngine;

public class Stats : MonoBehaviour
{
    private IOnDamageTaken _onDamageTaken;
    private IOnHealthChanged _onHealthChanged;
    private IOnDeath _onDeath;
    private GameOver _gameOverScreen;
    private DamageTakenColorizer _damageTakenColorizer;

    public int attack;
    public int attackBow;
    public int maxHealth;
    public int health;


    private void Start()
    {
        _gameOverScreen = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameOver>();
        _damageTakenColorizer = GetComponent<DamageTakenColorizer>();
    }

    public void GetDamage(int damage)
    {
        // Told before health drops, so a receiver can still see full life.
        _onDamageTaken?.OnDamageTaken();
        health -= damage;
        if (health <= 0)
        {
            // Health never goes below 0, so 30 damage on 10 health leaves 0.
            health = 0;

            if (gameObject.CompareTag("Damageable"))
            {
                _gameOverScreen.EnemyDefeated();
            }

            _onDeath?.OnDeath();
        }

        _damageTakenColorizer?.OnDamageTaken();
        _onHealthChanged?.OnHealthChanged();
    }
    
    public void GetHeal(int heal)
    {
        health += heal;
        // Healing caps at maxHealth: 95 plus 10 with a maximum of 100 gives 100.
        if(health > maxHealth)
        {
            health = maxHealth;
        }
        _onHealthChanged?.OnHealthChanged();
    }
    
    public bool HasFullLife()
    {
        return maxHealth == health;
    }


    public void SetIOnDamageTaken(IOnDamageTaken onDamageTaken)
    {
        _onDamageTaken = onDamageTaken;
    }

    public void SetIOnDeath(IOnDeath onDeath)
    {
        _onDeath = onDeath;
    }

    public void SetIOnHealthChanged(IOnHealthChanged callback)
    {
        _onHealthChanged = callback;
    }
}
