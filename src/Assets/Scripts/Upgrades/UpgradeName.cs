/*
 * Names the upgrade kinds; it currently holds only a class change.
 */
using UnityEngine;

namespace Assets.Scripts.Upgrades
{
	public enum UpgradeName {
		ClassChange
	}
}
