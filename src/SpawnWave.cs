/*
 * Calls SpawnEnemies on the EnemySpawner of the same object each time waitTime seconds, 120 by
 * default, have passed.
 */
using UnityEngine;

public class SpawnWave : MonoBehaviour
{
    public EnemySpawner spawner;
    public float waitTime = 120f;
    public float counter = 0;

    void Start()
    {
        spawner = GetComponent<EnemySpawner>();
    }

    // Update is called once per frame
    void Update()
    {
        counter += Time.deltaTime;
        if (counter > waitTime)
        {
            // Resetting to 0 drops any time beyond waitTime.
            counter = 0;
            spawner.SpawnEnemies();
        }
    }
}
