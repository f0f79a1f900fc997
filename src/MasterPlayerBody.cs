/*
 * Health component of the master player. Both hit point setters raise OnHealthChanged, which
 * drives the HP bar and the light color. Death also stops the background music and plays the
 * game-over explosion.
 */
using UnityEngine;

public class MasterPlayerBody : BodyHealableComponent, IGUIPlayerHealth
{
    public event System.Action<IGUIPlayerHealth> OnHealthChanged;

    public override int HitPoints
    {
        get { return base.HitPoints; }
	    set
        {
	        base.HitPoints = value;
// Raised on every set, including a set to the same value.
if (OnHealthChanged != null) OnHealthChanged(this);
	    }
	}

    public override int MaxHitPoints
    {
        get { return base.MaxHitPoints; }
        protected set
        {
            base.MaxHitPoints = value;
if (OnHealthChanged != null) OnHealthChanged(this);
        }
    }

    /// <summary>
    /// Game over: the music stops for good and the explosion plays before the ship dies.
    /// </summary>
    public override void OnDeath()
    {
        AudioManager.GetInstance().IsPlayerMasterAlive = false;
        AudioManager.GetInstance().TurnOffBgMusic();
        PartcileManager.GetInstance().GameOverExplosion();
        base.OnDeath();
    }
}
