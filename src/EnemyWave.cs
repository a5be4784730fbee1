/*
 * Serializable data for a wave: an array of enemies, each with attack, health and one of nine
 * types.
 */
using System;

[Serializable]
public struct EnemyWave
{
    public SingleEnemy[] Enemies;
}

[Serializable]
public struct SingleEnemy
{
    public enum EnemyType
    {
        Bat,
        Wasp,
        Dragon,
        Rat,
        Snake,
        Spider,
        Slime,
        Frog,
        Skeleton
    }

    public int Attack;
    public int Health;
    public EnemyType Type;
}
