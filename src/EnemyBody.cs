/*
 * Keeps hit points for a damageable object and raises events on damage and death; EnemyBody adds
 * only a type that follower bullets search for.
 */
using UnityEngine;

public class BodyComponent : MonoBehaviour, IDamageReceiver
{
    [SerializeField]
    protected int maxHitPoints = 100;

    public delegate void DeathEventHandler(BodyComponent sender);
    public event DeathEventHandler Death;

    public delegate void DamageReceivedEventHandler(int actualHealth,int damageReceived);
    public event DamageReceivedEventHandler DamageReceived;

    public virtual int HitPoints
    {
        get; set;
    }

    public virtual int MaxHitPoints
    {
        get; protected set;
    }

    /// <summary>
    /// Until Start runs, MaxHitPoints is 0, which EnemySpawner treats as full health.
    /// </summary>
    void Start()
    {
        HitPoints = maxHitPoints;
        MaxHitPoints = maxHitPoints;
    }

    public virtual void OnDeath()
    {
        Death?.Invoke(this);
        // Listeners run before the object is destroyed, so they can still read the sender.
        Destroy(gameObject);
    }

    public virtual void OnDamageReceived(int actualHitPoints, int damageDealt)
    {
        DamageReceived?.Invoke(actualHitPoints, damageDealt);
    }
}

public class EnemyBody : BodyComponent
{
    // Update is called once per frame
    void Update()
    {

    }
}
