/*
 * Player management as seen by the GUI: each Can* query gates its matching action for one player
 * slot, GetPlayerData returns a snapshot, and OperationConditionChanged signals that those answers
 * may have changed.
 */
using System;
using UnityEngine;

public interface IGUIPlayersOperations : IGUIPlayerInterface
{
    bool CanUpgradePlayer(PlayerNumber number);
    bool CanHealPlayer(PlayerNumber number);
    bool CanChangePlayerClass(PlayerNumber number);
    void UpgradePlayer(PlayerNumber number);
    void HealPlayer(PlayerNumber number);
    void ChangePlayerClass(PlayerNumber number, MiniPlayerType type);
    PlayerData GetPlayerData(PlayerNumber number);
    event Action<IGUIPlayersOperations> OperationConditionChanged;
}
