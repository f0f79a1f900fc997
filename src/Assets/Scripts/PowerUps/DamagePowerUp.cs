/*
 * On pickup, gives every MiniPlayerAttack under the master player a buff lasting TimeInSeconds,
 * sized DamageBuff times this pickup's quality.
 */
using UnityEngine;

namespace Assets.Scripts.PowerUps
{
	public class DamagePowerUp : PowerUpBase
	{
		[Range(0, 1)]
		public int DamageBuff;
		public int TimeInSeconds;

		public override void Effect(MasterPlayerBase playerBase)
		{
			var miniPlayers = playerBase.GetComponentsInChildren<MiniPlayerAttack>();
			foreach (var miniPlayer in miniPlayers)
			{
				miniPlayer.AddDamageBuff(this.TimeInSeconds, DamageBuff * powerUpQuality);
			}
		}
	}
}
