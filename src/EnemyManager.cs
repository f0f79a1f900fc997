/*
 * Runs the endless wave loop. Each wave shows its number, plays the vertex particles while the
 * player is held still, then launches spawners one by one. Each spawner glides from the vertex to
 * a random point on a circle before it starts producing enemies. Spawner deaths are counted, and
 * when the last one alive dies the next wave starts. Waves past the end of EnemyWaves reuse the
 * last entry, with a growing spawn delay factor and extra spawners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyManager : MonoBehaviour
{
    /// <summary>
    /// Setting it raises WaveChanged, so listeners see every wave, including the starting one.
    /// </summary>
    public int CurrentWave {
        get
        {
            return currentWave;
        }
        private set
        {
            currentWave = value;
            WaveChanged?.Invoke(value);
        }
    }
    public event System.Action<int> WaveChanged;

    [SerializeField]
    private List<Wave> EnemyWaves;
    [SerializeField]
    private List<EnemyTypes> EnemySpawnersOnLevel;
    [SerializeField]
    private int StartingWave = 0;
    [SerializeField]
    private float AboveMaxWaveSpeedMultiplier;
    [SerializeField]
    private int WavesForSpawnerCountIncrease;
    [SerializeField]
    private GameObject EnemyContainer;
    [SerializeField]
    private MasterPlayerMovement PlayerMove;
    [SerializeField]
    private float SpawnerSpawningRadius;
    [SerializeField]
    private ParticleSystem vertexParticles;
    [SerializeField]
    private float VartexShowTime = 2f;
    [SerializeField]
    private Text WaveText;

    // Use this for initialization
    void Start()
    {
        // Overwrites any PlayerMove set in the inspector.
        PlayerMove = FindObjectOfType<MasterPlayerMovement>();
        ChangeWave(StartingWave);
    }

    private void ChangeWave(int wave)
    {
        CurrentWave = wave;

        // Worked case: with 5 waves defined, wave 7 uses entry 4 and is 3 above the maximum. It
        // gets AboveMaxWaveSpeedMultiplier cubed as its delay factor and adds 3 /
        // WavesForSpawnerCountIncrease spawners, using integer division.
        var waveIndex = System.Math.Min(wave, EnemyWaves.Count - 1);
        var current = EnemyWaves[waveIndex];

        var wavesAboveMax = Mathf.Max(0, wave - waveIndex);
        var waveSpawnMultiplier = Mathf.Pow(AboveMaxWaveSpeedMultiplier, wavesAboveMax);

        var spawnerCountIncrease = System.Math.Max(0,wavesAboveMax / WavesForSpawnerCountIncrease);

        
        StartCoroutine(SpawnCoroutine(current.EnemySpawners + spawnerCountIncrease, current, waveSpawnMultiplier));
    }

    private IEnumerator SpawnCoroutine(int spawners, Wave waveData, float spawnDelayMultiplier)
    {
        // Counted before any is created, so spawners that die early can't end the wave.
        aliveSpawners += spawners;
        // The player stays deactivated through the vertex display and the whole launch loop, which
        // adds 0.5 to 1.5 s per spawner.
        PlayerMove.IsDeactivated = true;
        ShowWaveNumber(CurrentWave);
        yield return StartCoroutine(CreateVertex());

        for (int i = 0; i < spawners; i++)
        {
            // Each spawner's glide runs on its own coroutine, so the launches overlap.
            StartCoroutine(CreateSpawner(waveData.SpawnersLevel, waveData.EnemiesLevel, waveData.SpawnDelayMultiplier * spawnDelayMultiplier));
            yield return new WaitForSeconds(Random.value + 0.5f);
        }

        vertexParticles.Stop();
        PlayerMove.IsDeactivated = false;


        yield return null;
    }

    private void ShowWaveNumber(int number)
    {
        // Counted from 1 on the GUI, as the turret buttons count their slots.
        WaveText.text = (number + 1).ToString();
    }

    private IEnumerator CreateVertex()
    {
        vertexParticles.Play();
        yield return new WaitForSeconds(VartexShowTime);
    }

    private System.Random random = new System.Random();

    private IEnumerator CreateSpawner(int enemySpawnerLevel, int enemiesLevel, float delayMultiplier)
    {
        // Spawner levels past the list's end use its last entry.
        var spawnerType = EnemySpawnersOnLevel[System.Math.Min(EnemySpawnersOnLevel.Count - 1, enemySpawnerLevel)];
        var spawner = spawnerType.Enemies[random.Next(0, spawnerType.Enemies.Count)];
        var spawnerBase = Instantiate(spawner);
        var spawnerObj = spawnerBase.GetComponent<EnemySpawner>();
        var spawnPosition = RandomCircle(SpawnerSpawningRadius);

        spawnerObj.transform.parent = EnemyContainer.transform;

        var spawnerBody = spawnerObj.GetComponent<BodyComponent>();
        // Subscribed before the spawner moves, so its death is counted even during the glide.
        spawnerBody.Death += OnSpawnerDeath;

        var startTime = Time.time;
        // The glide lasts 2 to 2.5 s. Below, t rises from 0 to 1 and is 0.5 when half of delta is
        // left.
        float destTime = Time.time + Random.value * 0.5f + 2f;
        var delta = destTime - startTime;

        while (Time.time < destTime)
        {
            float t = 1 - ((destTime - Time.time) / delta);

            spawnerObj.transform.position = Vector3.Lerp(vertexParticles.transform.position, spawnPosition, t);

            yield return null;
        }


        // Snaps to the exact end point, since t on the last loop frame is below 1.
        spawnerObj.transform.position = spawnPosition;


        // Only from here does the spawner start producing enemies.
        spawnerObj.SetDifficultyLevel(enemiesLevel, delayMultiplier);
    }

    private int currentWave;
    private int aliveSpawners;

    /// <summary>
    /// Each death of a subscribed spawner lowers the count; reaching 0 starts the next wave.
    /// </summary>
    private void OnSpawnerDeath(BodyComponent sender)
    {
        aliveSpawners--;
        if (aliveSpawners == 0)
        {
            ChangeWave(currentWave + 1);
        }
    }

    private Vector3 RandomCircle(float radius)
    {
        // The angle is in degrees. With sin for x and cos for y, angle 0 gives (0, radius), and
        // larger angles turn clockwise. The point lies on the circle, not inside it.
        var angle = (float)(random.NextDouble() * 360f);

        var x = radius * Mathf.Sin(Mathf.Deg2Rad * angle);
        var y = radius * Mathf.Cos(Mathf.Deg2Rad * angle);

        return new Vector3(x, y, 0);
    }
}
