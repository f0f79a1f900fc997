/*
 * Limits a bullet's life: it is destroyed after LifetimeInSeconds, or at once on its first trigger
 * contact, after any ParticlesSpawner on it deploys.
 */
using System;
using UnityEngine;

public class BulletBase : MonoBehaviour
{
    [Range(0, 10)]
    [SerializeField]
    private float LifetimeInSeconds = 2;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, LifetimeInSeconds);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        var particlesSpawner = GetComponent<ParticlesSpawner>();

        if (particlesSpawner != null)
        {
            particlesSpawner.DeploySystem(true);
        }

        Destroy(gameObject);
    }
}
