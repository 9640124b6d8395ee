/*
 * Panel shown after a lost level. Menu loads the menu and Replay asks MainController to reload the
 * game, each after playing the tap sound through the in-game panel manager.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class LosePanel : UnityPanel
    {
        public Button Menu;
        public Button Replay;

        public override Panel Type { get { return Panel.Lose; } }

        private GamePanelsManager _gamePanelsManager;

        /// <summary>
        /// The manager is looked up once here, so Initialize must run before any button is pressed.
        /// </summary>
        public override void Initialize()
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();

            Menu.onClick.AddListener(MenuHandler);
            Replay.onClick.AddListener(ReplayHandler);
        }

        private void MenuHandler()
        {
            _gamePanelsManager.PlayOnClick();
            MainController.GetInstance().LoadMenu();
        }

        private void ReplayHandler()
        {
            _gamePanelsManager.PlayOnClick();
            MainController.GetInstance().ReloadGame();
        }
    }
}
