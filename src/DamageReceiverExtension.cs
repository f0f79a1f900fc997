using UnityEngine;

public static class DamageReceiverExtension {
	public static void DealDamage(this IDamageReceiver receiver, int damage) {
		var wasAlive = receiver.HitPoints > 0;
		// Hit points floor at zero, so 5 damage on 3 HP leaves 0, never -2.
		receiver.HitPoints = Mathf.Max (0, receiver.HitPoints - damage);
		// Listeners get the already-clamped hit points but the full requested damage.
		receiver.OnDamageReceived (receiver.HitPoints, damage);

		// Death fires once, on the hit that takes the receiver to zero, not on hits on one already there.
		if (wasAlive && receiver.HitPoints == 0) {
			receiver.OnDeath ();
		}
	}
}
