/*
 * Spawns a wave of enemy prefabs each time SpawnEnemies is called, choosing a random wave from the
 * EnemyLevelWaves entry for the current level. SpawnEnemies counts its calls and raises the level
 * once the count passes wavesPerLevel. GetCurrentLevel clamps that level to the entries that
 * exist. SpawnWave then places one prefab per listed enemy at successive spawn positions, using
 * GetEnemyOfType to map each enemy type to its prefab field.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class EnemySpawner : MonoBehaviour
{
    public int wavesPerLevel = 5;
    public int level = 1;

    public EnemyLevelWave[] EnemyLevelWaves;
    public Transform[] spawnPositions;

    public GameObject bat;
    public GameObject wasp;
    public GameObject dragon;
    public GameObject rat;
    public GameObject snake;
    public GameObject spider;
    public GameObject slime;
    public GameObject frog;
    public GameObject skeleton;

    public int spawnCount = 0;

    private void SpawnWave(EnemyWave wave)
    {
        var index = 0;
        foreach (var singleEnemy in wave.Enemies)
        {
            // A wave with more enemies than spawn positions is cut short with a warning. For
            // example, 5 enemies and 3 positions spawn only the first 3.
            if (index >= spawnPositions.Length)
            {
                Debug.LogWarning("Run out of Spawn Positions");
                return;
            }

            Instantiate(GetEnemyOfType(singleEnemy.Type), spawnPositions[index].position,
                spawnPositions[index].rotation);
            index++;
        }
    }

    private GameObject GetEnemyOfType(SingleEnemy.EnemyType type)
    {
        switch (type)
        {
            case SingleEnemy.EnemyType.Bat:
                return bat;
            case SingleEnemy.EnemyType.Wasp:
                return wasp;
            case SingleEnemy.EnemyType.Dragon:
                return dragon;
            case SingleEnemy.EnemyType.Rat:
                return rat;
            case SingleEnemy.EnemyType.Snake:
                return snake;
            case SingleEnemy.EnemyType.Spider:
                return spider;
            case SingleEnemy.EnemyType.Slime:
                return slime;
            case SingleEnemy.EnemyType.Frog:
                return frog;
            case SingleEnemy.EnemyType.Skeleton:
                return skeleton;
            // Any enum value without its own case falls back to the rat prefab.
            default:
                return rat;
        }
    }

    /// <summary>
    /// The level is capped by the number of EnemyLevelWaves entries. Example: 2 entries and level 7
    /// give 2.
    /// </summary>
    private int GetCurrentLevel()
    {
        if (level >= EnemyLevelWaves.Length)
        {
            return EnemyLevelWaves.Length;
        }

        return level;
    }

    public void SpawnEnemies()
    {
        UiLastEvents.AddEvent("Prepare yourself. Enemies are coming!");
        spawnCount++;
        // With wavesPerLevel 5, calls 1 to 5 count up at level 1 and the 6th call moves to level 2
        // and resets to 0. Each later level therefore spans six calls.
        if (spawnCount > wavesPerLevel)
        {
            level++;
            spawnCount = 0;
        }
        
        // Levels are 1-based, hence the -1. The level must be at least 1 and EnemyLevelWaves
        // non-empty, or this index is out of range.
        var randomWave = EnemyLevelWaves[GetCurrentLevel()-1].GetRandomWave();
        SpawnWave(randomWave);
    }
}
