/*
 * Fires one bullet per call once its cooldown has passed. Before each shot it rebuilds the speed,
 * damage and reload multipliers as the product of those on the parent AttackComponent and
 * BulletFormation. It then hands speed and damage to the new bullet's movement and attack
 * components, and plays any shot animation and particles.
 */
using UnityEngine;

public class BulletSpawner : MonoBehaviour
{
    [SerializeField]
    private BulletBase Bullet;
    [SerializeField]
    private float BulletSpawnDelay = 0.5f;

    /// <summary>
    /// Starts at 0, so the first shot is allowed once game time passes the cooldown.
    /// </summary>
    private float lastBulletSpawnTime;
    private float reloadSpeedMultiplier = 1;
    private float bulletSpeedMultiplier = 1;
    private float damageMultiplier = 1;

    private ShootAnimation shootAnimation;
    private ParticleSystem particles;
    private AttackComponent component;
    private BulletFormation bulletFormation;

    // Start is called before the first frame update
    void Start()
    {
        ObjectUtils.CheckIfNull(Bullet, "bullet", this);
        shootAnimation = GetComponentInChildren<ShootAnimation>();
        particles = GetComponentInChildren<ParticleSystem>();
        component = GetComponentInParent<AttackComponent>();
        bulletFormation = GetComponentInParent<BulletFormation>();
    }

    private void UpdateMultipliers()
    {
        // Multipliers are read again before each shot, from 1, so changes on the parents such as a
        // damage buff reach the next bullet.
        bulletSpeedMultiplier = damageMultiplier = reloadSpeedMultiplier = 1;

        if (component != null)
        {
            bulletSpeedMultiplier *= component.BulletSpeedMultiplier;
            damageMultiplier *= component.DamageMultiplier;
            reloadSpeedMultiplier *= component.ReloadSpeedMultiplier;
        }

        if(bulletFormation != null)
        {
            bulletSpeedMultiplier *= bulletFormation.BulletSpeedMultiplier;
            damageMultiplier *= bulletFormation.DamageMultiplier;
            reloadSpeedMultiplier *= bulletFormation.ReloadSpeedMultiplier;
        }
    }

    public void SpawnBullet()
    {
        UpdateMultipliers();
        // A larger reload multiplier lengthens the wait: a delay of 0.5 with multipliers 2 and 0.5
        // gives 0.5 s. The comparison is strict.
        if (lastBulletSpawnTime + BulletSpawnDelay * reloadSpeedMultiplier < Time.time)
        {
            CreateBullet();
            lastBulletSpawnTime = Time.time;
        }
    }

    private void CreateBullet()
    {
        if (Bullet == null)
        {
            Debug.LogWarning("No bullet set!", this);
            return;
        }

        var bullet = Instantiate(Bullet, transform.position, transform.rotation);
        // The bullet leaves the shooter's hierarchy, so it keeps its own path when the shooter
        // turns or is destroyed.
        bullet.transform.parent = EnemiesContainer.Instance.transform;
        var shooterBulletMovement = bullet.GetComponent<BulletMovement>();

        if (shooterBulletMovement != null)
        {
            // Set right after Instantiate, before the bullet's first Update moves it.
            shooterBulletMovement.BulletSpeedMultiplier = bulletSpeedMultiplier;
        }

        var shooterBulletAttack = bullet.GetComponent<BulletAttack>();
        if (shooterBulletAttack != null)
        {
            shooterBulletAttack.BulletDamageMultiplier = damageMultiplier;
        }

        if (shootAnimation != null)
        {
            shootAnimation.PlayShotAnimation();
        }

        if(particles != null)
        {
            particles.Play();
        }
    }

    /// <summary>
    /// In the editor, draws the firing direction, local up, for a selected spawner.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + transform.up);
    }
}
