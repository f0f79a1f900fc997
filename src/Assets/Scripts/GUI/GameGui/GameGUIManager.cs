/*
 * Central access point that the GUI scripts find with FindObjectOfType. It hands out GUI
 * interfaces read from the serialized master player or from one of its mini players. It forwards
 * upgrade, class-change and heal requests to the master player's Manager, and it shows or hides
 * the beer pause canvas.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GUI.GameGui
{
    public class GameGUIManager : MonoBehaviour
    {
        public Canvas BeerPauseCanvas;

        [SerializeField]
        private MasterPlayerBase MasterPlayer;

        public Slider HpBar;
        public Slider ManaBar;

        public T GetMiniPlayerGUIInterface<T>(PlayerNumber number) where T : class, IGUIPlayerInterface
        {
            var miniPlayer = this.MasterPlayer.Manager.GetPlayer(number);
            // The as-cast yields null when the mini player has no component of type T.
            return miniPlayer.GetComponent(typeof(T)) as T;
        }

        public T GetPlayerGUIInterface<T>() where T : class, IGUIPlayerInterface
        {
            return this.MasterPlayer.GetComponent(typeof(T)) as T;
        }

        private void Start ()
        {
            this.ClearPanels();
        }

        public void UpgradePlayer(PlayerNumber playerNumber)
        {
            MasterPlayer.Manager.UpgradePlayer(playerNumber);
        }

        public void ChangeClass(PlayerNumber playerNumber, MiniPlayerType miniPlayerType)
        {
            MasterPlayer.Manager.ChangePlayerClass(playerNumber, miniPlayerType);
        }

        public void HealPlayer(PlayerNumber playerNumber)
        {
            MasterPlayer.Manager.HealPlayer(playerNumber);
        }

        private void ClearPanels()
        {
            // The pause canvas starts hidden. While P is held, Update turns it on each frame, and
            // only HideBeerPauseCanvas turns it off.
            BeerPauseCanvas.enabled = false;
        }

        private void Update()
        {
            if (Input.GetKey(KeyCode.P))
                ShowBeerPauseCanvas();
        }

        public void ShowBeerPauseCanvas()
        {
            BeerPauseCanvas.enabled = true;
        }

        public void HideBeerPauseCanvas()
        {
            BeerPauseCanvas.enabled = false;
        }
    }
}
