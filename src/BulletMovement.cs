/*
 * Moves a bullet along its local up axis at BulletBaseSpeed times the spawner-set multiplier, in
 * units per second.
 */
using UnityEngine;

public class BulletMovement : MonoBehaviour
{
    [HideInInspector]
    public float BulletSpeedMultiplier = 1;
    
    [SerializeField]
    protected float BulletBaseSpeed;

    // Update is called once per frame
    protected virtual void Update()
    {
        transform.Translate(new Vector3(0, Time.deltaTime * BulletBaseSpeed * BulletSpeedMultiplier, 0));
    }
}
