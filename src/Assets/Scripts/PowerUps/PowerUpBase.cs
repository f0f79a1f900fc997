/*
 * Base class for pickups. Each pickup rolls a quality from 0.5 to 1.5 that scales both its size
 * and its effect. It applies Effect once to a touching master player, then destroys itself.
 */
using UnityEngine;

namespace Assets.Scripts.PowerUps
{
	public abstract class PowerUpBase : MonoBehaviour
	{
		protected float powerUpQuality;

		public abstract void Effect(MasterPlayerBase playerBase);

		protected virtual void Start ()
		{
			powerUpQuality = Random.value + 0.5f;
			transform.localScale = new Vector3 (powerUpQuality, powerUpQuality, powerUpQuality);
		}

		private void OnTriggerEnter2D(Collider2D other) 
		{
			// Only a collider whose own GameObject carries MasterPlayerBase triggers the pickup.
			var player = other.GetComponent<MasterPlayerBase>();
			if (player != null)
			{
				Effect(player);
				Destroy(gameObject);
			}
		}
	}
}
