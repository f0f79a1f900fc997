/*
 * Drives one player slot button. Each frame it polls the data for PlayerNumber to fill the HP bar,
 * label and sprite and to update whether the button can be pressed. It also refreshes that state
 * when the operations interface raises OperationConditionChanged. Clicking toggles the upgrades
 * panel, and the panel buttons send class-change, upgrade and heal requests through
 * GameGUIManager, closing the panels as they go.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GUI.GameGui
{
	public class PlayerButton : MonoBehaviour
	{
	    public PlayerNumber PlayerNumber;
		public GameObject UpgradesPanel;
        public GameObject ClassesPanel;

        public Sprite[] StateImages;
		public Sprite[] RegularPlayerImages;

	    public Image ActiveImage;

        public Slider HpBar;

		private PlayerState lastState;
		private GameGUIManager guiManager;

	    void Start()
	    {
            this.UpgradesPanel.SetActive(false);
            this.ClassesPanel.SetActive(false);

		    this.guiManager = FindObjectOfType<GameGUIManager>();
            
		    var playerOperation = this.guiManager.GetPlayerGUIInterface<IGUIPlayersOperations>();
		    playerOperation.OperationConditionChanged += playersOperations_OperationConditionChanged;
	    }

		void playersOperations_OperationConditionChanged(IGUIPlayersOperations obj)
		{
			this.RefreshState(obj.GetPlayerData(this.PlayerNumber));
		}

		void Update()
		{
		    var playerOperation = this.guiManager.GetPlayerGUIInterface<IGUIPlayersOperations>();

            var player = playerOperation.GetPlayerData(this.PlayerNumber);

		    this.HpBar.value = player.Health;
		    this.HpBar.maxValue = player.MaxHealth;

		    this.SetImage(player);

		    this.RefreshState(playerOperation.GetPlayerData(this.PlayerNumber));
		}

		public void RefreshState(PlayerData playerData)
		{
			// Interactivity is recomputed only when the state differs from lastState. The button
			// can be pressed only when the player is ReadyForGame or Destroyed.
			if (this.lastState == playerData.State)
				return;

		    this.gameObject.GetComponent<Button>().interactable =playerData.State == PlayerState.ReadyForGame ||
                                                                 playerData.State == PlayerState.Destroyed;
            this.lastState = playerData.State;
		}

		public void SetImage(PlayerData playerData)
		{
            Debug.Log("SetImage " + playerData.State);

            // A player that is NotInGame shows its 1-based slot number, so PlayerNumber 0 reads
            // "1". Every other state shows no text.
            this.GetComponentInChildren<Text>().text = playerData.State == PlayerState.NotInGame ? ((int)PlayerNumber + 1).ToString() : "";
            // A ready player uses the sprite for its class type. Any other state uses StateImages
            // indexed by the state's enum value.
            this.gameObject.GetComponent<Button>().image.sprite = playerData.State ==  PlayerState.ReadyForGame ? this.RegularPlayerImages[(int)playerData.Type] : this.StateImages[(int)playerData.State];
		}
		
		#region Events

		public void OnClick() {
            // Toggles the upgrades panel and always closes the classes panel, so at most one of
            // the two is open after a click.
            UpgradesPanel.SetActive(!UpgradesPanel.activeSelf);
		    ClassesPanel.SetActive(false);
		}

	    public void ChangeClassClick()
	    {
	        this.ShowClassPanel();
	    }

	    public void ClassClick(string className)
	    {
            // className must match a MiniPlayerType member name exactly, because Enum.Parse throws
            // ArgumentException otherwise.
            this.guiManager.ChangeClass(this.PlayerNumber, (MiniPlayerType)Enum.Parse(typeof(MiniPlayerType), className));
            this.ClassesPanel.SetActive(false);
        }

	    public void UpgradeClick()
		{
            this.UpgradesPanel.SetActive(false);
	        this.guiManager.UpgradePlayer(this.PlayerNumber);
		}

		public void HealClick()
		{
            this.UpgradesPanel.SetActive(false);
			this.guiManager.HealPlayer(this.PlayerNumber);
		}

        #endregion


	    private void ShowClassPanel()
	    {
            this.UpgradesPanel.SetActive(false);
            ClassesPanel.SetActive(true);
	    }
	}

}
