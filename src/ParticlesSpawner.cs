/*
 * Spawns a copy of ParticlePrefab at this object's position and rotation and plays it. It can
 * optionally share this object's parent, and by default it gets a ParticleDeleter that destroys it
 * once the system is no longer alive.
 */
using UnityEngine;

public class ParticlesSpawner : MonoBehaviour {
	[SerializeField]
	private ParticleSystem ParticlePrefab;

	[SerializeField]
	private bool PreserveParent;

	public void DeploySystem(bool deleteAfterPlaying = true)
	{
		if (ParticlePrefab == null)
		{
			Debug.LogError("No particle system set!", this);
			return;
		}

		var effect = Instantiate(ParticlePrefab, transform.position, transform.rotation);
		if (PreserveParent)
		{
			effect.transform.parent = transform.parent;
		}
		if (deleteAfterPlaying)
		{
			effect.gameObject.AddComponent<ParticleDeleter>();
		}

		effect.Play();
	}
}
