/*
 * Shared enums and a per-slot snapshot of class, state, health and upgrade cost for four players.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public enum MiniPlayerType
{
	HeavyDps, FastDps, Healer, Tank
}

public enum PlayerNumber
{
	Player1, Player2, Player3, Player4
}

public enum PlayerState
{
	ReadyForGame, NotInGame, Upgrading, Repairing, ChangingType, Destroyed
}

/// <summary>
/// A value type, so each copy from GetPlayerData is a detached snapshot.
/// </summary>
public struct PlayerData
{
    public int Health;
    public int MaxHealth;
    public int UpgradeCost;
    public PlayerState State;
    public MiniPlayerType Type;
}
