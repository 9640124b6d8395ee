using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    /// <summary>
    /// The Menu that asks for confirmation when the player tries to close the game.
    /// </summary>
    public class PreClosePanel : UnityPanel
    {
        /// <summary>
        /// Buttons for quit the game, 
        /// go back to main menu
        /// and open the store page of the game.
        /// </summary>
        public Button Yes, No, Rate;

        /// <summary>
        /// The instance of MenuPanelsManager.
        /// </summary>
        private MenuPanelsManager _mainMenu;

        public override Panel Type
        {
            get
            {
                return Panel.PreClose;
            }
        }

        public override void Initialize()
        {
            _mainMenu = FindObjectOfType<MenuPanelsManager>();
            Yes.onClick.AddListener(YesHandler);
            No.onClick.AddListener(NoHandler);
            Rate.onClick.AddListener(RateHandler);
        }

        /// <summary>
        /// Quit the game when pressed.
        /// </summary>
        private void YesHandler()
        {
            _mainMenu.PlayOnClick();
            Application.Quit();
        }

        /// <summary>
        /// Switch to main panel when pressed.
        /// </summary>
        private void NoHandler()
        {
            _mainMenu.PlayOnClick();
            _mainMenu.SwitchPanel(Panel.Main);
        }

        /// <summary>
        /// Open a url address.
        /// </summary>
        private void RateHandler()
        {
            _mainMenu.PlayOnClick();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        }
    }
}
