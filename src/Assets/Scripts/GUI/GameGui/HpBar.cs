/*
 * Keeps HpSlider in step with the master player's health. Start subscribes to the health event and
 * also pushes the current values once, since no event arrives until the first change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GUI.GameGui
{
    public class HpBar : MonoBehaviour
    {
        public Slider HpSlider; 

        private GameGUIManager guiManager;
        private void Start()
        {
            guiManager = FindObjectOfType<GameGUIManager>();
            // Without a GameGUIManager in the scene, the bar is never wired up.
            if (guiManager == null)
                return;

            var playerHealth = guiManager.GetPlayerGUIInterface<IGUIPlayerHealth>();
            playerHealth.OnHealthChanged += playerHealth_OnHealthChanged;
            this.UpdateHealth(playerHealth);
        }

        private void playerHealth_OnHealthChanged(IGUIPlayerHealth obj)
        {
            this.UpdateHealth(obj);
        }

        private void UpdateHealth(IGUIPlayerHealth obj)
        {
            // Setting maxValue first keeps the Slider from clamping the new value against the old
            // maximum.
            this.HpSlider.maxValue = obj.MaxHitPoints;
            this.HpSlider.value = obj.HitPoints;
        }
    }
}
