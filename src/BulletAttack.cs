/*
 * Damages any BodyComponent a bullet's trigger touches, scaled by the multiplier the spawner sets.
 */
using UnityEngine;

public class BulletAttack : MonoBehaviour
{
    [HideInInspector]
    public float BulletDamageMultiplier = 1;
    
    [SerializeField]
    protected float BulletBaseDamage;

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        var target = collider.GetComponent<BodyComponent>();

        if(target != null)
        {
            // RoundToInt rounds halves to even: base 10 at multiplier 1.25 gives 12.5, dealt as
            // 12.
            target.DealDamage(Mathf.RoundToInt(BulletBaseDamage * BulletDamageMultiplier));
        }
    }
}
