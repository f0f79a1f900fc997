/*
 * Serializable per-wave tuning of enemy and spawner levels, spawn pacing and spawner count.
 */
using UnityEngine;
using System;

[Serializable]
public struct Wave
{
    public int EnemiesLevel;
    public int SpawnersLevel;
    [Range(0.0f, 1.0f)]
    public float SpawnDelayMultiplier;
    public int EnemySpawners;
}
