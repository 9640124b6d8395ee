/*
 * Main menu panel that routes its buttons to other menu panels, the game, an info dialog or an
 * external store page. Each handler first plays the tap sound through the menu panel manager.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class MainPanel : UnityPanel
    {
        public Button Info;
        public Button Play;
        public Button Settings;
        public Button Store;
        public Button More;
        public Button Exit;

        public override Panel Type { get { return Panel.Main; } }

        private MenuPanelsManager _mainMenu;

        public override void Initialize()
        {
            _mainMenu = FindObjectOfType<MenuPanelsManager>();

            // The Info button opens the dialog built in MoneyHandler.
            Info.onClick.AddListener(MoneyHandler);
            Play.onClick.AddListener(PlayHandler);
            Settings.onClick.AddListener(SettingsHandler);
            Store.onClick.AddListener(StoreHandler);
            More.onClick.AddListener(MoreHandler);
            Exit.onClick.AddListener(ExitHandler);
        }

        private void MoneyHandler()
        {
            _mainMenu.PlayOnClick();
            // Rich-text tags color the headings and amounts in the dialog.
            string message =
                "<color=red>MONEY</color>" + 
                "\nEarn <color=#00C000FF>200$</color> for completing each level" +
                "\nEarn <color=#00C000FF>50$</color> for each kill" +
                "\nEarn <color=#00C000FF>100$</color> for each kill by Headshot" +
                "\nEarn <color=#00C000FF>100$</color> bonus for every level completed with 60% plus health" +
                "\n<color=red>STARS</color>" + 
                "\nTo earn all the stars you must kill all the headshot and to have 60% plus health";

            // The OK button's action does nothing itself.
            var dialogs = new ModalDialogDetails
            {
                Header = "INFO",
                Label = message,
                btn1Details = new EventButtonDetails
                {
                    Title = "OK",
                    EventsAction = () => { return; },
                }
            };

            ModalDialog.Instance.ShowDialog(dialogs);
        }

        private void PlayHandler()
        {
            _mainMenu.PlayOnClick();

            // The loop stops at the first accessible level, so count ends as 0 or 1.
            int count = 0;
            for (int i = 0; i < Config.GetInstance().Levels.Length; i++)
            {
                if (Config.GetInstance().Levels[i].Access)
                {
                    count++;
                    break;
                }
            }

            // With any accessible level, the player picks one on the Level panel. With none, count
            // is 0, so the interstitial is shown and the game loads directly.
            if(count > 0)
                _mainMenu.SwitchPanel(Panel.Level);
            else
            {
                if (count <= 1)
                    AdController.GetInstance().ShowInterstitial();

                MainController.GetInstance().LoadGame();
            }
        }

        private void SettingsHandler()
        {
            _mainMenu.PlayOnClick();
            _mainMenu.SwitchPanel(Panel.Settings);
        }

        private void StoreHandler()
        {
            _mainMenu.PlayOnClick();
            _mainMenu.SwitchPanel(Panel.Store);
        }

        private void MoreHandler()
        {
            _mainMenu.PlayOnClick();
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        }

        /// <summary>
        /// Exit opens the PreClose panel rather than quitting here.
        /// </summary>
        private void ExitHandler()
        {
            _mainMenu.PlayOnClick();
            _mainMenu.SwitchPanel(Panel.PreClose);
        }
    }
}
