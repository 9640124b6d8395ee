using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    /// <summary>
    /// Menu that displays the store panel.
    /// </summary>
    public class StorePanel : UnityPanel
    {
        /// <summary>
        /// Button for money info, equip item and back to main menu.
        /// </summary>
        public Button Info, Equip, Back;

        /// <summary>
        /// The instance of MenuPanelsManager.
        /// </summary>
        private MenuPanelsManager _mainMenu;

        public override Panel Type
        {
            get
            {
                return Panel.Store;
            }
        }

        public override void Initialize()
        {
            _mainMenu = FindObjectOfType<MenuPanelsManager>();
            Info.onClick.AddListener(MoneyHandler);
            Equip.onClick.AddListener(EquipHandler);
            Back.onClick.AddListener(BackHandler);
        }

        /// <summary>
        /// Create a modal dialog with information about money and stars when pressed.
        /// </summary>
        private void MoneyHandler()
        {
            _mainMenu.PlayOnClick();
            string label = "<color=red>MONEY</color>\nEarn <color=#00C000FF>200$</color> for completing each level\nEarn <color=#00C000FF>50$</color> for each kill\nEarn <color=#00C000FF>100$</color> for each kill by Headshot\nEarn <color=#00C000FF>100$</color> bonus for every level completed with 60% plus health\n<color=red>STARS</color>\nTo earn all the stars you must kill all the headshot and to have 60% plus health";

            ModalDialogDetails message = new ModalDialogDetails();
            message.Header = "INFO";
            message.Label = label;
            message.btn1Details = new EventButtonDetails();
            message.btn1Details.Title = "OK";
            message.btn1Details.EventsAction = () => { };

            ModalDialog.Instance.ShowDialog(message);
        }

        /// <summary>
        /// Select or Buy the item previewed.
        /// </summary>
        private void EquipHandler()
        {
            _mainMenu.PlayOnClick();
            if (!InventoryController.GetInstance().TryEquip())
            {
                InventoryController.GetInstance().TryBuy();
            }
            else
            {
                Config.GetInstance().Save();
            }
        }

        /// <summary>
        /// Go back to main menu.
        /// </summary>
        private void BackHandler()
        {
            _mainMenu.PlayOnClick();
            _mainMenu.SwitchPanel(Panel.Main);
        }
    }
}
