/*
 * Heals a receiver, capping hit points at MaxHitPoints, then reports the result. For example, 90
 * of 100 healed by 30 ends at 100, and the event receives 100 and the requested 30.
 */
using UnityEngine;

public static class HealingReceiverExtension {
	public static void Heal(this IHealingReceiver receiver, int healingAmount) {
		receiver.HitPoints += healingAmount;
		if (receiver.HitPoints >= receiver.MaxHitPoints) {
			receiver.HitPoints = receiver.MaxHitPoints;
		}

		receiver.OnHealingReceived (receiver.HitPoints, healingAmount);
	}
}
