using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class which manages Mini Players: used to including game-related objects and logic.
/// </summary>
public class MiniPlayersManager : MonoBehaviour, IGUIPlayersOperations, IGUIPlayerInterface
{
   /// <summary>
   /// The Amount of Players.
   /// </summary>
    public int PlayerCount = 4;

   /// <summary>
   /// Prefabs of Player types.
   /// </summary>
    [SerializeField]
    MiniPlayerPivot[] PlayerTypes;

    /// <summary>
    /// Raised when the operation flag changes and when currency changes, so the GUI can check the
    /// Can... methods again.
    /// </summary>
    public event Action<IGUIPlayersOperations> OperationConditionChanged;

    MiniPlayerBase[] players;
    MiniPlayersHangar hangar;
    MasterPlayerBase playerBase;

    bool isOperationOngoing;
    /// <summary>
    /// An adequate operation is on the way: e. g. players is performing the operation.
    /// </summary>
    public bool IsOperationOngoing
    { 
        get
        {
            return isOperationOngoing; 
        }
        private set
        {
            isOperationOngoing = value; 
            if (OperationConditionChanged != null)
            {
                OperationConditionChanged(this);
            }
        }
    }

    void Awake()
    {
        playerBase = GetComponent<MasterPlayerBase>();
        playerBase.OnCurrencyChanged += RaiseUpdateEvent;

        hangar = GetComponent<MiniPlayersHangar>();
        // Update loops up to PlayerCount over this array, so the count must match the array's
        // length.
        players = hangar.Initialize(PlayerCount);      
    }

    void RaiseUpdateEvent(IGUIPlayerCurrency guiPlayerCurrency)
    {
        if (OperationConditionChanged != null)
        {
            OperationConditionChanged(this);
        }
    }

   /// <summary>
   /// Returns a Player under specified state.
   /// </summary>
   /// <param name="number">The player number.</param>
    public MiniPlayerBase GetPlayer(PlayerNumber number)
    {
        // There is no bounds check. A number at or above PlayerCount throws
        // IndexOutOfRangeException.
        return players[(int)number];
    }

    void Update()
    {
        // Ships cannot be launched or recalled while an upgrade, repair or class change is
        // running.
        if (IsOperationOngoing) return;

        for (int i = 0; i < PlayerCount; i++)
        {
            // Key "1" toggles player 0, "2" toggles player 1, and so on. An empty slot or a
            // destroyed ship ignores its key.
            if (Input.GetKeyDown((i + 1).ToString()) && players[i] != null && !players[i].PlayerBody.IsDestroyed)
            {
                if (players[i].IsInGame)
                {
                    hangar.DeactivatePlayer((PlayerNumber)i);
                }
                else
                {
                    hangar.ActivatePlayer((PlayerNumber)i);
                }
            }
        }
    }


    public PlayerData GetPlayerData(PlayerNumber number)
    {
        var player = GetPlayer(number);
        var state = player.State;

        // Destroyed overrides NotInGame, which overrides the stored state.
        if (!player.IsInGame)
        {
            state = PlayerState.NotInGame;
        }

        if (player.PlayerBody.IsDestroyed)
        {
            state = PlayerState.Destroyed;
        }

        return new PlayerData()
        {
            Health = player.PlayerBody.HitPoints,
            MaxHealth = player.PlayerBody.MaxHitPoints,
            UpgradeCost = player.UpgradeCost,
            State = state,
            Type = player.Type
        };
    }

    /// <summary>
    /// Checks if player can be upgraded.
    /// </summary>
    /// <param name="number">The Player's number.</param>
    /// <returns>
    /// <b>true</b> if player is ready to be upgraded, 
    /// <b>false</b> otherwise.
    /// </returns>
    public bool CanUpgradePlayer(PlayerNumber number)
    {
        var player = GetPlayer(number);

        var hasEnoughCurrency = player.UpgradeCost <= playerBase.CurrentMoney;
        var nextLevelExists = player.NextLevel != null;
        var canOperateOnPlayer = player.IsInGame;
        var isAlive = !player.PlayerBody.IsDestroyed;
        // All must hold: enough money, a next level, a ship in the game and alive, and no other
        // operation running.
        return hasEnoughCurrency && canOperateOnPlayer && isAlive && nextLevelExists && !IsOperationOngoing;
    }


    /// <summary>
    /// Checks if player can be healed.
    /// </summary>
    /// <param name="number">The Player's number.</param>
    /// <returns>
    /// <b>true</b> if player is ready to be healed, 
    /// <b>false</b> otherwise.
    /// </returns>
    public bool CanHealPlayer(PlayerNumber number)
    {
        var player = GetPlayer(number);
        // Only health and the operation flag are checked here.
        return player.PlayerBody.HitPoints < player.PlayerBody.MaxHitPoints && !IsOperationOngoing;
    }

    public bool CanChangePlayerClass(PlayerNumber number)
    {
        return !IsOperationOngoing && GetPlayer(number).IsInGame;
    }

    /// <summary>
    /// Performs upgrade on Player.
    /// </summary>
    /// <param name="number">The Player's number.</param>
    public void UpgradePlayer(PlayerNumber number)
    {
        if (!CanUpgradePlayer(number)) return;

        // Set before the hangar call and cleared by the callback after the ship is shown again,
        // or at once when the hangar refuses. This keeps it to one operation at a time.
        var state = GetPlayer(number).State;
        IsOperationOngoing = true;
        GetPlayer(number).State = PlayerState.Upgrading;
        if (!hangar.PerformOperationOnPlayer(number, UpgradeCoroutine(number), (player) => IsOperationOngoing = false))
        {
            GetPlayer(number).State = state;
            IsOperationOngoing = false;
        }
    }

    /// <summary>
    /// Waits UpgradeTime seconds while the ship is hidden, then puts the next-level prefab in its
    /// place with the same pose.
    /// </summary>
    IEnumerator UpgradeCoroutine(PlayerNumber number)
    {
        var player = GetPlayer(number);
        var playerTransform = player.PlayerPivot.transform;

        yield return new WaitForSeconds(player.UpgradeTime);

        var newPlayerPivot = Instantiate(player.NextLevel, playerTransform.position, playerTransform.rotation);
        newPlayerPivot.transform.parent = transform;
        newPlayerPivot.transform.localScale = playerTransform.localScale;

        var newPlayer = newPlayerPivot.GetComponentInChildren<MiniPlayerBase>();
        newPlayer.transform.localPosition = player.transform.localPosition;
        newPlayer.transform.localRotation = player.transform.localRotation;
        newPlayer.IsInGame = true;
        newPlayer.Number = number;
        // The cost comes from the old ship's UpgradeCost and is taken after the wait.
        playerBase.CurrentMoney -= player.UpgradeCost;

        Destroy(player.PlayerPivot.gameObject);

        // The array must point at the new ship before this ends, because the hangar looks the
        // player up again to show it.
        players[(int)number] = newPlayer;
    }

    /// <summary>
    /// Performs healing on Player.
    /// </summary>
    /// <param name="number">The Player's number.</param>
    public void HealPlayer(PlayerNumber number)
    {
        if (!CanHealPlayer(number)) return;

        var state = GetPlayer(number).State;
        IsOperationOngoing = true;

        GetPlayer(number).State = PlayerState.Repairing;
  
        var player = GetPlayer(number);
        if (!hangar.PerformOperationOnPlayer(number, HealCoroutine(number), (p) => IsOperationOngoing = false))
        {
            player.State = state;
            IsOperationOngoing = false;
        }
    }

    /// <summary>
    /// Ticks every 0.2 s. Each tick adds HealingPointsPerSecond times the measured elapsed time,
    /// truncated to int. For example, 10 per second over 0.2 s adds 2 points.
    /// </summary>
    IEnumerator HealCoroutine(PlayerNumber number)
    {
        var player = GetPlayer(number);

        while (player.PlayerBody.HitPoints < player.PlayerBody.MaxHitPoints)
        {
            var start = Time.time;

            yield return new WaitForSeconds(0.2f);

            var time = Time.time - start;
            var addedHp = (int)(playerBase.HealingPointsPerSecond * time);
            player.PlayerBody.Heal(addedHp);
        }

        player.IsInGame = true;
        player.State = PlayerState.ReadyForGame;
    }


    public void ChangePlayerClass(PlayerNumber number, MiniPlayerType type)
    {
        if (!CanChangePlayerClass(number)) return;

        var state = GetPlayer(number).State;
        IsOperationOngoing = true;
        GetPlayer(number).State = PlayerState.ChangingType;
        if (!hangar.PerformOperationOnPlayer(number, ChangeClassCoroutine(number, type), (player) => IsOperationOngoing = false))
        {
            GetPlayer(number).State = state;
            IsOperationOngoing = false;
        }
    }

    /// <summary>
    /// This is the same swap as an upgrade, but it waits the target type's UpgradeTime and charges
    /// no money.
    /// </summary>
    IEnumerator ChangeClassCoroutine(PlayerNumber number, MiniPlayerType type)
    {
        // PlayerTypes is indexed by MiniPlayerType value, so its order must follow the enum.
        var playerType = PlayerTypes[(int)type].GetComponentInChildren<MiniPlayerBase>();
        var player = GetPlayer(number);
        var playerTransform = player.PlayerPivot.transform;

        yield return new WaitForSeconds(playerType.UpgradeTime);

        var newPlayerPivot = Instantiate(PlayerTypes[(int)type], playerTransform.position, playerTransform.rotation);
        newPlayerPivot.transform.parent = transform;
        newPlayerPivot.transform.localScale = playerTransform.localScale;

        var newPlayer = newPlayerPivot.GetComponentInChildren<MiniPlayerBase>();
        newPlayer.transform.localPosition = player.transform.localPosition;
        newPlayer.transform.localRotation = player.transform.localRotation;
        newPlayer.IsInGame = true;
        newPlayer.Number = number;

        Destroy(player.PlayerPivot.gameObject);

        players[(int)number] = newPlayer;
    }
}
