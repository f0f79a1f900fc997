using UnityEngine;

public class BulletFormation : MonoBehaviour
{
    /// <summary>
    /// BulletSpawner children read these before each shot and multiply them in.
    /// </summary>
    public float BulletSpeedMultiplier = 1;
    public float DamageMultiplier = 1;
    public float ReloadSpeedMultiplier = 1;

    private BulletSpawner[] spawners;

    // Start is called before the first frame update
    void Start()
    {
        spawners = GetComponentsInChildren<BulletSpawner>();
   }

    public void Attack()
    {
        // Each spawner applies its own reload check, so calling this every frame is fine.
        foreach (var i in spawners)
        {
            i.SpawnBullet();
        }
    }
}
