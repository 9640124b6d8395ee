/*
 * Gun shop carousel. On its first enable it creates one Image under Content for each inventory
 * item, loading the sprite from Resources under GunIcon and the item's Id. It then shows the item
 * at the current index. NextItem and PrevItem move that index within the item list. ChangeItem
 * sends the shown item's Id to InventoryController as the preview and fills the name, price and
 * button labels.
 */
using System.IO;
using Assets.Scripts.SniperCity;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

public class GunShowcase : MonoBehaviour
{
    public Text Name;
    public Transform Content;
    public Text Price;
    public Text Button;

    private int _index;
    private bool _isInit;

    private void OnEnable()
    {
        // Icons are built only once; later enables keep both the icons and the last viewed index.
        if (_isInit)
            return;
        
        foreach (var item in Config.GetInstance().Inventory.Items)
        {
            var icon = new GameObject(item.Id).AddComponent<Image>();
            icon.preserveAspect = true;
            icon.sprite = Resources.Load<Sprite>(Path.Combine("GunIcon", item.Id));
            icon.transform.SetParent(Content);
            // Zero local position and unit scale, so the new icon sits at the parent's origin at
            // its natural size.
            icon.transform.localPosition = Vector3.zero;
            icon.transform.localScale = Vector3.one;
        }
        ChangeItem(_index);

        _isInit = true;
    }

    public void NextItem()
    {
        // The index stops at the ends: with 4 items, Next at index 3 stays at 3 and only refreshes
        // the labels.
        if(_index < Config.GetInstance().Inventory.Items.Length - 1)
            _index++;
        ChangeItem(_index);
    }

    public void PrevItem()
    {
        if (_index > 0)
            _index--;
        ChangeItem(_index);
    }

    private void ChangeItem(int index)
    {
        InventoryController.GetInstance().PreviewItemId = Config.GetInstance().Inventory.Items[index].Id;
        Name.text = Config.GetInstance().Inventory.Items[index].Name;

        // Owned items offer Equip; other items show their price, so a price of 500 gives "$500",
        // and offer Buy.
        if (Config.GetInstance().Inventory.Items[index].Access)
        {
            Price.text = "ALREADY OWNED";
            Button.text = "Equip";
        }
        else
        {
            Price.text = string.Format("${0}", Config.GetInstance().Inventory.Items[index].Price);
            Button.text = "Buy";
        }
    }
}
