/*
 * Shows the master player's money as text. Start pushes the current amount once, then the text
 * follows the currency event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GUI.GameGui
{
    public class MoneyPanel : MonoBehaviour
    {
        public Text MoneyText;

        private GameGUIManager guiManager;
        // Use this for initialization
        void Start()
        {
            guiManager = FindObjectOfType<GameGUIManager>();
            if (guiManager == null)
                return;

            var playerCurrency = guiManager.GetPlayerGUIInterface<IGUIPlayerCurrency>();
            // The event fires on any currency change, mana included, so the text is rewritten on
            // mana changes too, with the same money value.
            playerCurrency.OnCurrencyChanged += playerCurrency_OnCurrencyChanged;
            this.UpdateMoney(playerCurrency);
        }

        private void UpdateMoney(IGUIPlayerCurrency playerCurrency)
        {
            this.MoneyText.text = playerCurrency.CurrentMoney.ToString();
        }

        private void playerCurrency_OnCurrencyChanged(IGUIPlayerCurrency guiPlayerCurrency)
        {
            this.UpdateMoney(guiPlayerCurrency);
        }
    }
}
