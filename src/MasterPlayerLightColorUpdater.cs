/*
 * Tints the sprite from green at full health to red at none, updating only on health events. For
 * example, 25 of 100 hit points gives red 0.75 and green 0.25.
 */
using UnityEngine;

public class MasterPlayerLightColorUpdater : MonoBehaviour {

    [SerializeField]
    private SpriteRenderer renderer;

    // Use this for initialization
    void Start()
    {
        var masterPlayer = this.GetComponentInParent<MasterPlayerBase>();
        masterPlayer.Body.OnHealthChanged += BodyOnOnHealthChanged;
    }

    private void BodyOnOnHealthChanged(IGUIPlayerHealth stat)
    {
        float healthFraction = ((float)stat.HitPoints)/stat.MaxHitPoints;
        this.renderer.color = new Color(1-healthFraction, healthFraction, 0);
    }
}
