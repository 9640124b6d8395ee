/*
 * Serializable store of all guns and the equipped one. SetItemAccess scans every item without
 * stopping, so all entries that share the id change, and an unknown id changes nothing.
 */
using Assets.Scripts.SniperCity.Controllers;
using System;
using UnityEngine;

namespace Assets.Scripts.SniperCity
{
    [Serializable]
    public class Inventory
    {
        public Item Current;
        public Item[] Items;

        public Inventory()
        {

        }

        public void SetItemAccess(string id, bool access)
        {
            for (int i = 0; i < Items.Length; i++)
            {
                if (Items[i].Id.Equals(id) == true)
                {
                    Items[i].Access = access;
                }
            }
        }

    }

}
