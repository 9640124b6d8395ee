/*
 * Weapon whose Id is "rifle3", linking this behaviour to the inventory item with that id in
 * Config.
 */
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;

namespace Assets.Scripts.SniperCity.Behaviour.Weapons
{
    public class Bor : Weapon
    {
        private string _id = "rifle3";
        public override string Id
        {
            get
            {
                return _id;
            }
        }
    }
}
