/*
 * Item is the serializable record for a store gun: display name, id, price and whether it is
 * unlocked. ItemPreview pairs an id with its icon, which is loaded from Resources under the
 * GunIcon folder when the preview is built. Resources.Load returns null if the icon is absent.
 */
using Assets.Scripts.SniperCity.Controllers;
using System;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.SniperCity
{
    [Serializable]
    public class Item
    {
        public string Name;
        public string Id;
        public int Price;
        public bool Access;

        public Item()
        {
        }

    }

    public class ItemPreview
    {
        public string Id;
        public Sprite Sprite;

        public ItemPreview(string id)
        {
            Id = id;
            Sprite = LoadSprite(Id);
        }

        private Sprite LoadSprite(string id)
        {
            return Resources.Load<Sprite>(Path.Combine("GunIcon", id));
        }

    }
}
