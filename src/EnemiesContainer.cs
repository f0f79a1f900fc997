/*
 * Singleton parent for spawned drops. The latest instance to wake becomes Instance, and the
 * earlier component is destroyed.
 */
using UnityEngine;

public class EnemiesContainer : MonoBehaviour
{
    public static EnemiesContainer Instance { get; private set; }

    private void Awake()
    {
        if (Instance != null)
        {
            DestroyImmediate(Instance);
        }

        Instance = this;
    }
}
