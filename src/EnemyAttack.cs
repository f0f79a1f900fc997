/*
 * Makes an enemy fire its formation every frame while within MaxAttackDistance of the origin; the
 * spawners' cooldowns limit the real rate.
 */
using UnityEngine;

public class EnemyAttack : AttackComponent
{
    [SerializeField]
    private float MaxAttackDistance = 10f;

    // Update is called once per frame
    void Update()
    {
        var distance = Vector3.Distance(transform.position, Vector3.zero);

        if (distance < MaxAttackDistance)
        {
            currentFormation.Attack();
        }
    }
}
