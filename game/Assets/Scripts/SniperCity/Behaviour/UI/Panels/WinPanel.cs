using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    /// <summary>
    /// The menu that displays the win panel.
    /// </summary>
    public class WinPanel : UnityPanel
    {
        /// <summary>
        /// Buttons for menu, replay game and for next scene.
        /// </summary>
        public Button Menu, Replay, Next;

        /// <summary>
        /// Shows the status level.
        /// </summary>
        public Stars Stars;

        /// <summary>
        /// Displays the award.
        /// </summary>
        public Text Reward;

        /// <summary>
        /// The instance of GamePanelsManager.
        /// </summary>
        private GamePanelsManager _gamePanelsManager;

        public override Panel Type
        {
            get
            {
                return Panel.Win;
            }
        }

        public override void Initialize()
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();
            Menu.onClick.AddListener(MenuHandler);
            Replay.onClick.AddListener(ReplayHandler);
            Next.onClick.AddListener(NextHandler);
        }

        /// <summary>
        /// Set reward value.
        /// </summary>
        public void SetReward(int reward)
        {
            Reward.text = string.Format("${0}", reward);
        }

        /// <summary>
        /// Loads the menu scene when pressed.
        /// </summary>
        private void MenuHandler()
        {
            _gamePanelsManager.PlayOnClick();
            MainController.GetInstance().LoadMenu();
        }

        /// <summary>
        /// Reload the game when pressed.
        /// </summary>
        private void ReplayHandler()
        {
            _gamePanelsManager.PlayOnClick();
            MainController.GetInstance().ReloadGame();
        }

        /// <summary>
        /// Load the next scene when pressed.
        /// </summary>
        private void NextHandler()
        {
            _gamePanelsManager.PlayOnClick();
            AdController.GetInstance().ShowInterstitial();
            MainController.GetInstance().SetNextLevelId();
            MainController.GetInstance().LoadGame();
        }
    }
}
