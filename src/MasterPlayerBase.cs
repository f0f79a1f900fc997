/*
 * Holds the master player's mana and money and the handles to its sibling components. Every
 * currency setter raises OnCurrencyChanged, which ManaBar and MoneyPanel subscribe to. Awake
 * caches Body, Movement, Hangar and Manager so that other scripts' Start methods can already reach
 * them.
 */
using UnityEngine;

public class MasterPlayerBase : MonoBehaviour, IGUIPlayerCurrency
{
    [SerializeField]
    private int maxMana;

    [SerializeField]
    private int currentMoney;

    public float HealingPointsPerSecond = 10;

    private int currentMana;

    public int CurrentMana
    {
        get { return this.currentMana; }
        set
        {
            this.currentMana = value;
if (OnCurrencyChanged != null) OnCurrencyChanged(this);
        }
    }

    public event System.Action<IGUIPlayerCurrency> OnCurrencyChanged;

    public int MaxMana
    {
        get { return this.maxMana; }
        set
        {
            this.maxMana = value;
if (OnCurrencyChanged != null) OnCurrencyChanged(this);
        }
    }

    public int CurrentMoney
    {
        get { return this.currentMoney; }
        set
        {
            this.currentMoney = value;
if (OnCurrencyChanged != null) OnCurrencyChanged(this);
        }
    }

    public MasterPlayerBody Body
    {
        get { return _body; }
        private set { _body = value; }
    }

    public MasterPlayerMovement Movement
    {
        get { return _movement; }
        private set { _movement = value; }
    }

    public MiniPlayersHangar Hangar
    {
        get { return _hangar; }
        private set { _hangar = value; }
    }

    public MiniPlayersManager Manager
    {
        get { return _manager; }
        private set { _manager = value; }
    }

    public void AddMana(int value)
    {
        // Mana is kept in the range 0 to MaxMana: 80 of 100 plus 50 gives 100, and a negative
        // value cannot take it below zero.
        this.CurrentMana = Mathf.Clamp(this.CurrentMana + value, 0, this.MaxMana);
    }

    private MasterPlayerBody _body;
    private MasterPlayerMovement _movement;
    private MiniPlayersHangar _hangar;
    private MiniPlayersManager _manager;
	void Awake ()
	{
	    this.Body = this.GetComponent<MasterPlayerBody>();
	    this.Movement = this.GetComponent<MasterPlayerMovement>();
	    this.Hangar = this.GetComponent<MiniPlayersHangar>();
	    this.Manager = this.GetComponent<MiniPlayersManager>();
	}

    void Start()
    {
        // Filling mana goes through the setter, so listeners that are already subscribed receive
        // the full value.
        this.CurrentMana = this.MaxMana;
    }
}
