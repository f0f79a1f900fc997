/*
 * Keeps ManaSlider in step with the master player's mana. Start subscribes to the currency event
 * and pushes the current values once, because nothing fires until the first change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GUI.GameGui
{
    public class ManaBar : MonoBehaviour
    {
        public Slider ManaSlider;

        private GameGUIManager guiManager;
        private void Start()
        {
            guiManager = FindObjectOfType<GameGUIManager>();
            // Without a GameGUIManager in the scene, the bar is never wired up.
            if (guiManager == null)
                return;

            var playerCurrency = guiManager.GetPlayerGUIInterface<IGUIPlayerCurrency>();
            playerCurrency.OnCurrencyChanged += playerCurrency_OnCurrencyChanged;
            this.UpdateMana(playerCurrency);
        }

        private void playerCurrency_OnCurrencyChanged(IGUIPlayerCurrency guiPlayerCurrency)
        {
            this.UpdateMana(guiPlayerCurrency);
        }

        private void UpdateMana(IGUIPlayerCurrency obj)
        {
            // Setting maxValue first keeps the Slider from clamping the new value against the old
            // maximum.
            this.ManaSlider.maxValue = obj.MaxMana;
            this.ManaSlider.value = obj.CurrentMana;
        }
    }
}
