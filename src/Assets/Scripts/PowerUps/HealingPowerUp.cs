/*
 * On pickup, heals the master player by HealingPercent of its maximum hit points times quality,
 * truncated to an int: 200 max, 0.25 and quality 1.2 heal 60 points.
 */
using UnityEngine;

namespace Assets.Scripts.PowerUps
{
	public class HealingPowerUp : PowerUpBase
	{
		[Range(0, 1)]
		public float HealingPercent;

		private float percentOfMaxEffectivness;

		public override void Effect(MasterPlayerBase playerBase)
		{
			playerBase.Body.Heal((int)(playerBase.Body.MaxHitPoints * this.HealingPercent * powerUpQuality));
		}
	}
}
