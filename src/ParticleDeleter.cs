using UnityEngine;

public class ParticleDeleter : MonoBehaviour {

	ParticleSystem system;
	// Use this for initialization
	void Start () {
		system = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// Removes the whole object once the system and its particles have finished.
		if (!system.IsAlive())
		{
			Destroy(this.gameObject);
		}
	}
}
