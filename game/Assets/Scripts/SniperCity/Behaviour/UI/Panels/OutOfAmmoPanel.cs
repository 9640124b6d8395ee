using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    /// <summary>
    /// The menu that displays the out of ammo panel.
    /// </summary>
    public class OutOfAmmoPanel : UnityPanel
    {
        /// <summary>
        /// Buttons for menu and replay game.
        /// </summary>
        public Button Menu, Replay;

        /// <summary>
        /// The instance of GamePanelsManager.
        /// </summary>
        private GamePanelsManager _gamePanelsManager;

        public override Panel Type
        {
            get
            {
                return Panel.OutOfAmmo;
            }
        }

        public override void Initialize()
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();
            Menu.onClick.AddListener(MenuHandler);
            Replay.onClick.AddListener(ReplayHandler);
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
        /// Reloads the game when pressed.
        /// </summary>
        private void ReplayHandler()
        {
            _gamePanelsManager.PlayOnClick();
            MainController.GetInstance().ReloadGame();
        }
    }
}
