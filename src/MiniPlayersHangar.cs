using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places one ship per player around the hangar and moves ships in and out. A ship's in-game flag
/// changes only when its move finishes.
/// </summary>
public class MiniPlayersHangar : MonoBehaviour
{
   /// <summary>
   /// Prefab of Default Small Player.
   /// </summary>
    [SerializeField]
    MiniPlayerPivot StartingPlayerPrefab;

   /// <summary>
   /// Duration in seconds of moving out/in Player.
   /// </summary>
    public float MoveDuration;

   /// <summary>
   /// Radius of Player's Ship from Hangar's Center.
   /// </summary>
    public float ShipRadius;

   /// <summary>
   /// Radius of Hangar.
   /// </summary>
    public float HangarRadius;

    MiniPlayersManager manager;

   /// <summary>
   /// Initializes Players.
   /// </summary>
   /// <param name="playerCount">The Count of Players.</param>
   /// <returns>Array of Mini Players.</returns>
    public MiniPlayerBase[] Initialize(int playerCount)
    {
        // The other methods use this field, so Initialize must run before any of them.
        manager = GetComponent<MiniPlayersManager>();

        // This is integer division. With 4 players each pivot is turned 90 degrees more than the
        // one before. A count of zero throws.
        var angleDifference = 360 / playerCount;
        var result = new MiniPlayerBase[playerCount];

        for (int i = 0; i < playerCount; i++)
        {
            var newPlayerPivot = Instantiate(StartingPlayerPrefab);
            newPlayerPivot.transform.parent = transform;
            // The prefab's local offset and scale are applied after parenting, so they are
            // measured from the hangar.
            newPlayerPivot.transform.localPosition = StartingPlayerPrefab.transform.localPosition;
            newPlayerPivot.transform.localScale = StartingPlayerPrefab.transform.localScale;
            newPlayerPivot.transform.Rotate(Vector3.forward, angleDifference * i);

            var newPlayer = newPlayerPivot.GetComponentInChildren<MiniPlayerBase>();
            // The loop index becomes the player number, so player i is stored at result[i] and can
            // be looked up by number.
            newPlayer.Number = (PlayerNumber)i;
            newPlayer.IsInGame = false;
            result[i] = newPlayer;

            // A duration of 0 hides the ship at once, so every ship starts out of the game.
            StartCoroutine(newPlayerPivot.Hide(0, null));
        }

        return result;
    }

   /// <summary>
   /// Activates specified Player.
   /// </summary>
   /// <param name="playerNumber">The Number of Player.</param>
   /// <param name="callback">The callback after performing the operation.</param>
    public void ActivatePlayer(PlayerNumber playerNumber, Action callback = null)
    {
        var player = manager.GetPlayer(playerNumber);
        // A ship already in the game does not start a second show.
        if (player.IsInGame) return;

        StartCoroutine(player.PlayerPivot.Show(MoveDuration, (visible) => 
        {
            // The in-game flag takes whatever the pivot reports at the end of the move.
            player.IsInGame = visible;

            if (callback != null) callback();     
        }));
    }

   /// <summary>
   /// Deactivates specified Player.
   /// </summary>
   /// <param name="playerNumber">The Player Number.</param>
   /// <param name="callback">The callback after performing the operation.</param>
    public void DeactivatePlayer(PlayerNumber playerNumber, Action callback = null)
    {
        var player = manager.GetPlayer(playerNumber);

        StartCoroutine(player.PlayerPivot.Hide(MoveDuration, (visible) =>
        {
            player.IsInGame = visible;

            if (callback != null) callback();
        }));
    }

   /// <summary>
   /// Performs the operation of specified Player and then moves Player back.
   /// </summary>
   /// <param name="playerNumber">The Player Number.</param>
   /// <param name="operation">The operation to peform.</param>
   /// <param name="callback">The callback after performing the operation.</param>
    /// <returns>If player is available, it returns <b>true</b>, returns <b>false</b> otherwise.</returns>
    public bool PerformOperationOnPlayer(PlayerNumber playerNumber, IEnumerator operation, Action<MiniPlayerBase> callback = null)
    {
        var player = manager.GetPlayer(playerNumber);

        // Refuses while the pivot is mid-move or the ship is out of the game; the caller then gets
        // false, and no callback runs. A destroyed ship is taken once it is hidden in the hangar.
        if (player.PlayerBody.IsDestroyed ? !player.PlayerPivot.IsHidden : (!player.PlayerPivot.IsReady || !player.IsInGame)) return false; 
        else StartCoroutine(PerformOperationCoroutine(playerNumber, operation, callback)); return true;
    }

    /// <summary>
    /// Hides the ship, runs the operation, then shows it again. Each step waits for the one before
    /// to finish.
    /// </summary>
    IEnumerator PerformOperationCoroutine(PlayerNumber playerNumber, IEnumerator operation, Action<MiniPlayerBase> callback)
    {
        MiniPlayerBase player = manager.GetPlayer(playerNumber);
        yield return StartCoroutine(player.PlayerPivot.Hide(MoveDuration, null));

        yield return StartCoroutine(operation);

        // The ship is looked up again because the operation may have replaced it in the manager's
        // array. The ship shown and the one passed to the callback are then the new one.
        player = manager.GetPlayer(playerNumber);
        yield return StartCoroutine(player.PlayerPivot.Show(MoveDuration, null));

        if (callback != null) callback(player);
    }
}
