/*
 * Tracks a mini player's health and reports each set of hit points or maximum hit points through
 * OnHealthChanged; a ship counts as destroyed once hit points reach zero or less.
 */
using System;

using UnityEngine;

public class MiniPlayerBody : BodyHealableComponent, IGUIPlayerHealth, IGUIPlayerInterface, IDeactivateable
{
    public event Action<IGUIPlayerHealth> OnHealthChanged;

    bool isDeactivated;
    public bool IsDeactivated
    {
        get { return isDeactivated; }
        set { isDeactivated = value; }
    }

    public bool IsDestroyed { get { return HitPoints <= 0; } }

    public override int HitPoints
    {
        get { return base.HitPoints; }
        set { base.HitPoints = value; if (OnHealthChanged != null) OnHealthChanged(this); }
    }

    public override int MaxHitPoints
    {
        get { return base.MaxHitPoints; }
        protected set { base.MaxHitPoints = value; if (OnHealthChanged != null) OnHealthChanged(this); }
    }

    /// <summary>
    /// When deactivated, death does nothing; otherwise the hangar in a parent hides this player by
    /// its number.
    /// </summary>
    public override void OnDeath()
    {
        if (!IsDeactivated)
        {
            var parent = GetComponentInParent<MiniPlayersHangar>();
            var player = GetComponent<MiniPlayerBase>();
            parent.DeactivatePlayer(player.Number);
        }
    }    
}
