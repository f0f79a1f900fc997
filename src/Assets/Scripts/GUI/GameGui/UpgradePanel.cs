/*
 * Enables the heal, class-change and upgrade buttons for PlayerNumber according to what the master
 * player's operations interface allows. The check runs in Start and then again every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GUI.GameGui
{
	public class UpgradePanel : MonoBehaviour
	{
		public PlayerNumber PlayerNumber;

		public Button HealButton;
		public Button ClassChangeButton;
		public Button UpgradeButton;

		private GameGUIManager guiManager;

		// Use this for initialization
		void Start ()
		{
			// Refresh uses guiManager without a null check, so a GameGUIManager must be present
			// when Start runs.
			this.guiManager = FindObjectOfType<GameGUIManager>();
			this.Refresh();
		}

		void Update()
		{
			this.Refresh();
		}

		private void Refresh()
		{
			var playerOperation = this.guiManager.GetPlayerGUIInterface<IGUIPlayersOperations>();

			RefreshState(playerOperation);
		}
		
		public void RefreshState(IGUIPlayersOperations op)
		{
            Debug.Log("Refresh state");
			HealButton.interactable = op.CanHealPlayer(this.PlayerNumber);
			ClassChangeButton.interactable = op.CanChangePlayerClass(this.PlayerNumber);
			UpgradeButton.interactable = op.CanUpgradePlayer(this.PlayerNumber);
		}
	}
}
