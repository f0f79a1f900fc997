/*
 * Contract for healable objects: settable hit points, a maximum, and a healing callback.
 */
using UnityEngine;

public interface IHealingReceiver
{
	int HitPoints { get; set; }
	int MaxHitPoints { get; }

	void OnHealingReceived(int actualHitPoints, int healAmount);
}
