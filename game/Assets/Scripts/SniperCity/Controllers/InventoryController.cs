/*
 * Equips and buys guns from the store for the UI, reading and writing the shared inventory and
 * cash held by Config. A caller first sets PreviewItemId and then calls TryEquip. TryEquip either
 * equips a gun that is already unlocked, or pays for and unlocks it when the balance covers the
 * price, and reports the outcome in a modal dialog. TryBuy only shows the not-enough-cash dialog.
 * The single instance is created when the type is first used.
 */
using Assets.Scripts.SniperCity;
using System;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Controllers
{
    public class InventoryController
    {
        private static readonly InventoryController _instance = new InventoryController();

        /// <summary>
        /// Id of the gun the store is showing now. TryEquip reads it, so it must be set before each
        /// call.
        /// </summary>
        public string PreviewItemId;

        private InventoryController()
        {

        }

        public static InventoryController GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Returns true when the previewed gun ends up equipped. Example: with 500 cash and a
        /// locked gun priced 300, the second branch deducts 300, leaving 200, then marks the gun
        /// unlocked, equips it and shows the unlock dialog. If the gun costs 800, the method
        /// returns false and shows no dialog.
        /// </summary>
        public bool TryEquip()
        {
            bool result = false;
            var item = GetItem(PreviewItemId);
            if (item.Access == true)
            {
                result = true;
                SetCurrentItem(item);
                ShowEquipedDialog();
            }
            else if (Config.GetInstance().Money.Amount > 0 && item.Price <= Config.GetInstance().Money.Amount)
            {
                result = true;
                Config.GetInstance().Money.Deduct(item.Price);
                SetItemAccess(item.Id, result);
                SetCurrentItem(item);
                ShowUnlockDialog();
            }
            else if (item.Price > Config.GetInstance().Money.Amount)
            {
                result = false;
            }
            return result;
        }

        public void TryBuy()
        {
            ShowPriceDialog();
        }

        /// <summary>
        /// Linear search by Id. The first match is returned as the same object held in the
        /// inventory array, so changes to it affect Config. With no match, a fresh Item comes back
        /// with Access false and Price 0.
        /// </summary>
        public Item GetItem(string id)
        {
            Item result = new Item();
            for (int i = 0; i < Config.GetInstance().Inventory.Items.Length; i++)
            {
                if (Config.GetInstance().Inventory.Items[i].Id.Equals(id) == true)
                {
                    result = Config.GetInstance().Inventory.Items[i];
                    break;
                }
            }
            return result;
        }

        private void SetItemAccess(string id, bool access)
        {
            Config.GetInstance().Inventory.SetItemAccess(id, access);
        }

        private void SetCurrentItem(Item item)
        {
            Config.GetInstance().Inventory.Current = item;
        }

        /// <summary>
        /// The OK action is empty because ModalDialog adds its own close listener after it, so
        /// pressing OK just hides the dialog.
        /// </summary>
        private void ShowEquipedDialog()
        {
            ModalDialogDetails info = new ModalDialogDetails();
            info.Header = "GUN STORE";
            info.Label = "GUN EQUIPED!";
            info.btn1Details = new EventButtonDetails();
            info.btn1Details.Title = "OK";
            info.btn1Details.EventsAction = delegate
            {
            };
            ModalDialog.Instance.ShowDialog(info);
        }

        private void ShowPriceDialog()
        {
            ModalDialogDetails info = new ModalDialogDetails();
            info.Header = "GUN STORE";
            info.Label = "NOT ENOUGH CASH!";
            info.btn1Details = new EventButtonDetails();
            info.btn1Details.Title = "OK";
            info.btn1Details.EventsAction = delegate
            {
            };
            ModalDialog.Instance.ShowDialog(info);
        }

        private void ShowUnlockDialog()
        {
            ModalDialogDetails info = new ModalDialogDetails();
            info.Header = "GUN STORE";
            info.Label = "GUN UNLOCKED!";
            info.btn1Details = new EventButtonDetails();
            info.btn1Details.Title = "OK";
            info.btn1Details.EventsAction = delegate
            {
            };
            ModalDialog.Instance.ShowDialog(info);

        }

    }
}
