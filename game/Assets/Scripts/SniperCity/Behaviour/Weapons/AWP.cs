/*
 * Weapon whose Id is "rifle2", the id Weapon.CreateWeapon matches and the matching default Config
 * inventory item uses.
 */
using UnityEngine;
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;

namespace Assets.Scripts.SniperCity.Behaviour.Weapons
{
    public class AWP : Weapon
    {
        private string _id = "rifle2";
        public override string Id
        {
            get
            {
                return _id;
            }
        }
    }
}
