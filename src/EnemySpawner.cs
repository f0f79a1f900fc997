/*
 * Produces enemies at a randomised interval once EnemyManager has set its difficulty. The interval
 * scales with the wave's delay factor and with damage taken. Enemy types come from the level's
 * list, picked with a generator seeded by the spawner's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    [SerializeField]
    private float DamagedSpawningSpeedMultiplier = 1f;
    [SerializeField]
    private List<EnemyTypes> EnemiesOnLevel;
    [SerializeField]
    private float SpawningDelay;


    private float spawnDelayMultiplier = 1f;

    private int currentLevel = 0;
    private float lastCreatedTime;
    private BodyComponent body;
    private System.Random random;
    private float nextSpawnDelay;
    /// <summary>
    /// False until SetDifficultyLevel runs; no enemies appear before that.
    /// </summary>
    private bool initialized;

    public void SetDifficultyLevel(int level, float spawnMultiplier)
    {
        spawnDelayMultiplier = spawnMultiplier;
        // Clamps the level to the last list entry.
        currentLevel = System.Math.Min(level, EnemiesOnLevel.Count - 1);
        initialized = true;
     }

    // Start is called before the first frame update
    void Start()
    {
        body = GetComponent<BodyComponent>();
        // Seeded from the position hash, so spawners starting at the same position draw the same
        // sequence.
        random = new System.Random(transform.position.GetHashCode());

        CalculateNextSpawnDelay();
    }

    // Update is called once per frame
    void Update()
    {
        // lastCreatedTime starts at 0, so the first enemy comes as soon as the spawner is
        // initialized and game time has passed the delay computed in Start.
        if (lastCreatedTime + nextSpawnDelay < Time.time && initialized)
        {
            lastCreatedTime = Time.time;
            CalculateNextSpawnDelay();

            CreateEnemy();
        }
    }

    private void CalculateNextSpawnDelay()
    {
        // This is the fraction of health lost: 0 at full health, 1 when dead. A body that has not
        // started yet has no maximum and counts as full.
        var healthPercentage = body.MaxHitPoints > 0 ? 1 - (float)body.HitPoints / body.MaxHitPoints : 0;
        // Worked case: SpawningDelay 4, wave factor 0.5 and DamagedSpawningSpeedMultiplier 0.5 at
        // half health give 4 × 0.5 × 0.75 = 1.5. The random factor then makes it 1.2 to 1.8 s.
        var speedDeclineMultiplier = Mathf.Lerp(1, DamagedSpawningSpeedMultiplier, healthPercentage);
        var deltaTime = SpawningDelay * spawnDelayMultiplier * speedDeclineMultiplier;
        var randomMultiplyDelta = (float)random.NextDouble() * 0.4f + 0.8f;

        nextSpawnDelay = deltaTime * randomMultiplyDelta;
    }

    private void CreateEnemy()
    {
        var type = EnemiesOnLevel[currentLevel];
        var enemy = type.Enemies[random.Next(0, type.Enemies.Count)];
        var enemyObj = Instantiate(enemy, transform.position, transform.rotation);

        // Enemies join the spawner's parent, so they outlive the spawner.
        enemyObj.transform.parent = transform.parent;
 
    }
}
