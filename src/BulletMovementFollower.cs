/*
 * Steers a bullet toward the EnemyBody nearest the origin before each move, and searches again
 * once that target is destroyed.
 */
using UnityEngine;

public class BulletMovementFollower : BulletMovement
{
    private EnemyBody target;

    // Update is called once per frame
    protected override void Update()
    {
        if (target == null)
        {
            target = FindTarget();
        }

        if (target != null)
        {
            var rotation = transform.rotation;
            // Looks along -z with the target's position as the up hint, so local up, which the
            // base class moves along, turns toward where the target lies from the origin.
            rotation.SetLookRotation(Vector3.back, target.transform.position);
            transform.rotation = rotation;
        }

        base.Update();
    }

    private EnemyBody FindTarget()
    {
        var enemies = FindObjectsOfType<EnemyBody>();

        EnemyBody nearestEnemy = null;
        // Enemies 10000 units or more from the origin are never chosen.
        var nearestEnemyDistance = 10000f;

        for (int i = 0; i < enemies.Length; i++)
        {
            var enemyDistance = Vector3.Distance(enemies[i].transform.position, Vector3.zero);
            if (enemyDistance < nearestEnemyDistance)
            {
                nearestEnemy = enemies[i];
                nearestEnemyDistance = enemyDistance;
            }
        }

        return nearestEnemy;
    }

}
