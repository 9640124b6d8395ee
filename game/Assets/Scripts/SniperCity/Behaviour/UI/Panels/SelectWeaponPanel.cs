using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    /// <summary>
    /// The panel that displays a menu for select weapons.
    /// </summary>
    public class SelectWeaponPanel : UnityPanel
    {
        /// <summary>
        /// Show how much money has the player.
        /// </summary>
        public Text Money;

        /// <summary>
        /// Close the menu.
        /// </summary>
        public Button ClosePanel;

        /// <summary>
        /// The item to show in the container.
        /// </summary>
        public GameObject WeaponItem;

        /// <summary>
        /// The container that contains the items.
        /// </summary>
        public Container Container;

        /// <summary>
        /// The instance of GamePanelsManager.
        /// </summary>
        private GamePanelsManager _gamePanelsManager;

        public override Panel Type
        {
            get
            {
                return Panel.SelectWeapon;
            }
        }

        private void OnEnable()
        {
            Time.timeScale = 0f;
        }

        private void OnDisable()
        {
            Time.timeScale = 1f;
        }

        private void LateUpdate()
        {
            Money.text = string.Format("${0}", Config.GetInstance().Money.Amount);
        }

        public override void Initialize()
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();

            //Create the items in container.
            Container.FillContainer(ref Config.GetInstance().Inventory.Items, ref WeaponItem);

            ClosePanel.onClick.AddListener(CloseHandler);
        }

        /// <summary>
        /// Go back to game panel.
        /// </summary>
        private void CloseHandler()
        {
            _gamePanelsManager.PlayOnClick();
            _gamePanelsManager.SwitchPanel(Panel.Game);
        }
    }
}
