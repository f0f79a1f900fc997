/*
 * Serializable wrapper that holds the list of enemy prefabs for inspector editing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct EnemyTypes
{
    public List<EnemyBase> Enemies;
}
