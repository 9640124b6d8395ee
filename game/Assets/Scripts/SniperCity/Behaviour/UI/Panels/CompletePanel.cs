/*
 * Panel shown when a level is completed. It shows the reward and has buttons that lead back to the
 * menu or out to a store page. Each button first plays the tap sound through the in-game panel
 * manager.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class CompletePanel : UnityPanel
    {
        public Button Menu;
        public Button More;

        public Stars Stars;
        public Text Reward;

        public override Panel Type { get { return Panel.Complete; } }

        private GamePanelsManager _gamePanelsManager;

        public override void Initialize()
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();

            Menu.onClick.AddListener(MenuHandler);
            More.onClick.AddListener(MoreHandler);
        }

        /// <summary>
        /// Prefixes a dollar sign, so 250 shows as "$250".
        /// </summary>
        public void SetReward(int reward)
        {
            Reward.text = string.Format("${0}", reward);
        }

        private void MenuHandler()
        {
            _gamePanelsManager.PlayOnClick();
            MainController.GetInstance().LoadMenu();
        }

        private void MoreHandler()
        {
            _gamePanelsManager.PlayOnClick();
            // Opens a developer listing on the Google Play store through the system's URL handler.
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        }
    }
}
