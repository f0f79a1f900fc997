/*
 * Replaces direct-hit damage with area damage: every collider on the Enemy layer within radius of
 * the struck collider's centre takes the scaled damage.
 */
using UnityEngine;

public class BulletExplosive : BulletAttack
{
    [SerializeField]
    private float radius;

    protected override void OnTriggerEnter2D(Collider2D collider)
    {
        var pos = new Vector2(collider.transform.position.x, collider.transform.position.y);
        var enemies = Physics2D.OverlapCircleAll(pos, radius, LayerMask.GetMask("Enemy"));

        foreach(var i in enemies)
        {
            var target = i.GetComponent<BodyComponent>();
            target.DealDamage(Mathf.RoundToInt(BulletBaseDamage * BulletDamageMultiplier));
        }
    }
}
