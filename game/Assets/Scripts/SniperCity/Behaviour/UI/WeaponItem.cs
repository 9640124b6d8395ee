using Assets.Scripts.SniperCity.Behaviour.Managers;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI
{
    /// <summary>
    /// It controls the weapons preview.
    /// </summary>
    public class WeaponItem : MonoBehaviour
    {
        /// <summary>
        /// The preview gun.
        /// </summary>
        public Image Icon;

        /// <summary>
        /// The gun price.
        /// </summary>
        public Text Price;

        /// <summary>
        /// Select or Buy the gun.
        /// </summary>
        public Button Equip;

        /// <summary>
        /// The status what indicate when the gun can be buy or select.
        /// </summary>
        public Text EquipText;

        /// <summary>
        /// The preview to display in the item.
        /// </summary>
        private ItemPreview _itemPreview;

        /// <summary>
        /// The instance of WeaponsManager.
        /// </summary>
        private WeaponsManager _weaponsManager;

        /// <summary>
        /// The instance of GamePanelsManager.
        /// </summary>
        private GamePanelsManager _gamePanelsManager;

        /// <summary>
        /// Initialize the WeaponItem.
        /// </summary>
        /// <param name="item">The item to preview.</param>
        public void Initialize(ref Item item)
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();
            _weaponsManager = FindObjectOfType<WeaponsManager>();
            _itemPreview = new ItemPreview(item.Id);
            Icon.sprite = _itemPreview.Sprite;
            Price.text = item.Access ? "ALREADY OWNED" : string.Format("${0}", item.Price);
            EquipText.text = item.Access ? "SELECT" : "BUY";

            Equip.onClick.AddListener(EquipHandler);
        }

        /// <summary>
        /// Buy or Select the item.
        /// </summary>
        private void EquipHandler()
        {
            _gamePanelsManager.PlayOnClick();
            InventoryController.GetInstance().PreviewItemId = _itemPreview.Id;
            if (!InventoryController.GetInstance().TryEquip())
            {
                InventoryController.GetInstance().TryBuy();
            }
            else
            {
                PurchaseCompleted();
            }
        }

        /// <summary>
        /// Save the changes and Update the weapon in _weaponManager.
        /// </summary>
        private void PurchaseCompleted()
        {
            Config.GetInstance().Save();
            UpdateWeaponItem();
        }

        /// <summary>
        /// Update the item, and update the item inside _weaponsManager.
        /// </summary>
        private void UpdateWeaponItem()
        {
            _weaponsManager.UpdateWeapon();

            var item = InventoryController.GetInstance().GetItem(_itemPreview.Id);
            Price.text = item.Access ? "ALREADY OWNED" : string.Format("${0}", item.Price);
            EquipText.text = item.Access ? "SELECT" : "BUY";
        }
    }
}
