/*
 * Menu panel for picking a level. Back returns to the main panel and Play starts the game through
 * MainController, both after the tap sound. The level itself is chosen by the Level toggles, which
 * pass their index to MainController.SetLevelId.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class LevelPanel : UnityPanel
    {
        public Button Back;
        public Button Play;

        public override Panel Type { get { return Panel.Level; } }

        private MenuPanelsManager _mainMenu;

        public override void Initialize()
        {
            _mainMenu = FindObjectOfType<MenuPanelsManager>();

            Play.onClick.AddListener(PlayHandler);
            Back.onClick.AddListener(BackHandler);
        }

        private void BackHandler()
        {
            _mainMenu.PlayOnClick();
            _mainMenu.SwitchPanel(Panel.Main);
        }

        private void PlayHandler()
        {
            _mainMenu.PlayOnClick();
            MainController.GetInstance().LoadGame();
        }
    }
}
