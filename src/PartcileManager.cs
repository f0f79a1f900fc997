/*
 * Scene singleton found lazily. GetInstance looks it up with FindObjectOfType on first use and
 * caches it, returning null while none exists. GameOverExplosion spawns its prefab at a fixed
 * world point.
 */
using UnityEngine;

public class PartcileManager : MonoBehaviour {
	private static PartcileManager instance;

	[SerializeField]
	private GameObject GameOverExplosionPrefab;

	public static PartcileManager GetInstance()
	{
		instance = (instance == null) ? (PartcileManager) FindObjectOfType(typeof(PartcileManager)) : instance;
		return instance;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GameOverExplosion()
	{
		Instantiate (GameOverExplosionPrefab, new Vector3 (0, 1, 0), new Quaternion ());
	}
}
