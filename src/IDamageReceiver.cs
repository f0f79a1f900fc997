/*
 * Contract for damageable objects: settable hit points, a maximum, and death and damage callbacks.
 */
using UnityEngine;

public interface IDamageReceiver
{
	int HitPoints { get; set; }
	int MaxHitPoints { get; }

	void OnDeath();

	void OnDamageReceived(int actualHitPoints, int damageDealt);
}
