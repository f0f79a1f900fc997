using System;
using UnityEngine;

/// <summary>
/// Class responsible for player-related objects store.
/// </summary>
public class MiniPlayerBase : MonoBehaviour
{
    /// <summary>
    /// Player's number.
    /// </summary>
    public PlayerNumber Number;

    /// <summary>
    /// Player's type.
    /// </summary>
    public MiniPlayerType Type;

    /// <summary>
    /// Is player ready to play.
    /// </summary>
    public bool IsInGame;
              
    /// <summary>
    /// The cost of upgrade to the next level.
    /// </summary>
    public int UpgradeCost;

    /// <summary>
    /// The time of upgrade.
    /// </summary>
    public int UpgradeTime;

    /// <summary>
    /// Prefab of Player's next level.
    /// </summary>
    public MiniPlayerPivot NextLevel;

    private int level;

    /// <summary>
    /// Player's upgrade level.
    /// </summary>
    public int Level 
    {
        get { return level; }
        set { level = value; }
    }

    private PlayerState state;

    /// <summary>
    /// Player's state.
    /// </summary>
    public PlayerState State
    {
        get { return state; }
        set { state = value; }
    }

  
    private MiniPlayerBody playerBody;

    /// <summary>
    /// Mini Player's Body.
    /// </summary>
    public MiniPlayerBody PlayerBody
    {
        get { return playerBody; }
        private set { playerBody = value; }
    }

    private MiniPlayerAttack playerAttack;

    /// <summary>
    /// Mini Player's Attack.
    /// </summary>
    public MiniPlayerAttack PlayerAttack
    {
        get { return playerAttack; }
        private set { playerAttack = value; }
    }

    private MiniPlayerMove playerMove;

    /// <summary>
    /// Mini Player's Movement.
    /// </summary>
    public MiniPlayerMove PlayerMove
    {
        get { return playerMove; }
        private set { playerMove = value; }
    }

    private MiniPlayerPivot playerPivot;

    /// <summary>
    /// Pivot of Mini Player.
    /// </summary>
    public MiniPlayerPivot PlayerPivot
    {
        get { return playerPivot; }
        private set { playerPivot = value; }
    }
    

    /// <summary>
    /// Body, attack and move must be on this GameObject, and the pivot on it or a parent. A missing
    /// one leaves its property null.
    /// </summary>
    public void Awake()
    {
        PlayerBody = GetComponent<MiniPlayerBody>();
        PlayerAttack = GetComponent<MiniPlayerAttack>();
        PlayerMove = GetComponent<MiniPlayerMove>();

        PlayerPivot = GetComponentInParent<MiniPlayerPivot>();
    }
}
