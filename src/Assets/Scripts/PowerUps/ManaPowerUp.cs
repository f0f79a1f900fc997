/*
 * On pickup, adds ManaReceived times quality, truncated, to the master player's mana, which
 * AddMana caps at MaxMana.
 */
using UnityEngine;

namespace Assets.Scripts.PowerUps
{
	public class ManaPowerUp : PowerUpBase
	{
		public int ManaReceived;

		public override void Effect(MasterPlayerBase playerBase)
		{
			playerBase.AddMana((int)(ManaReceived * powerUpQuality));
		}
	}
}
