using UnityEngine;

public static class DamageReceiverExtension {
	public static void DealDamage(this IDamageReceiver receiver, int damage) {
		// Hit points floor at zero, so 5 damage on 3 HP leaves 0, never -2.
		receiver.HitPoints = Mathf.Max (0, receiver.HitPoints - damage);
		// Listeners get the already-clamped hit points but the full requested damage.
		receiver.OnDamageReceived (receiver.HitPoints, damage);

		// Death fires on every hit that leaves zero, including hits on a receiver already at zero.
		if (receiver.HitPoints == 0) {
			receiver.OnDeath ();
		}
	}
}
