/*
 * Holds the shooter-wide multipliers that each BulletSpawner below it multiplies into its own, and
 * finds the formation that subclasses fire.
 */
using UnityEngine;

public class AttackComponent : MonoBehaviour
{
    protected BulletFormation currentFormation;

    public float DamageMultiplier = 1;
    public float BulletSpeedMultiplier = 1;
    public float ReloadSpeedMultiplier = 1;

    // Start is called before the first frame update
    void Start()
    {
        // Takes the first BulletFormation found on this object or its children.
        currentFormation = GetComponentInChildren<BulletFormation>();
        if(currentFormation == null)
            Debug.LogError("No formation in children of AttackComponent", this);

    }
}
