/*
 * Holds the waves of one level and picks one of them at random.
 */
using UnityEngine;

[System.Serializable]
public struct EnemyLevelWave
{
    public EnemyWave[] Waves;

    public EnemyWave GetRandomWave()
    {
        // The integer form of Random.Range excludes its upper bound, so any index from 0 to Length
        // - 1 can be chosen.
        return Waves[Random.Range(0, Waves.Length)];
    }

}
