/*
 * On pickup, adds MoneyReceived times quality, truncated, to the master player's money, which
 * raises its currency event.
 */
using UnityEngine;

namespace Assets.Scripts.PowerUps
{
	public class MoneyPowerUp : PowerUpBase
	{
		public int MoneyReceived;

		public override void Effect(MasterPlayerBase playerBase)
		{
			playerBase.CurrentMoney += (int)(MoneyReceived * powerUpQuality);
		}
	}
}
