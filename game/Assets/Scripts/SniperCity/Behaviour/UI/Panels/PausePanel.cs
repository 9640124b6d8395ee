using UnityEngine;
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using UnityEngine.UI;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    /// <summary>
    /// Class that displays the pause panel when the game is paused.
    /// </summary>
    public class PausePanel : UnityPanel
    {
        /// <summary>
        /// Buttons for menu, resume game and reload the game.
        /// </summary>
        public Button Menu, Resume, Replay;

        /// <summary>
        /// The instance of GamePanelsManager.
        /// </summary>
        private GamePanelsManager _gamePanelsManager;
        private bool _pause;

        public override Panel Type
        {
            get
            {
                return Panel.Pause;
            }
        }

        public override void Initialize()
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();
            Menu.onClick.AddListener(MenuHandler);
            Resume.onClick.AddListener(ResumeHandler);
            Replay.onClick.AddListener(ReplayHandler);
        }

        private void OnEnable()
        {
            _pause = true;
        }

        private void OnDisable()
        {
            _pause = false;
            Time.timeScale = 1f;
        }

        private void LateUpdate()
        {
            if (_pause)
            {
                Time.timeScale = 0f;
            }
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
        /// Switch to game panel when pressed.
        /// </summary>
        private void ResumeHandler()
        {
            _gamePanelsManager.PlayOnClick();
            _gamePanelsManager.SwitchPanel(Panel.Game);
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
