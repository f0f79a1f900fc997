using UnityEngine;

public class EnemiesPositionUpdater : MonoBehaviour {

	[SerializeField]
	private MasterPlayerMovement player;

	// Update is called once per frame
	void Update () {
		// Follows the player's logical Position, which the movement script keeps apart from its
		// own transform.
		this.transform.position = player.Position;
	}
}
