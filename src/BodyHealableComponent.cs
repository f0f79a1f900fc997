/*
 * Lets a body report healing through an event, passing listeners the hit points and heal amount it
 * is given.
 */
using UnityEngine;

public class BodyHealableComponent : BodyComponent, IHealingReceiver
{
    public delegate void HealingEventHandler(int actualHitPoints, int healAmount);

    public event HealingEventHandler HealingReceived;

    public virtual void OnHealingReceived(int actualHitPoints, int healAmount)
    {
        HealingReceived?.Invoke(actualHitPoints, healAmount);
    }
}
