/*
 * Weapon whose Id is "rifle1", the inventory item Config's defaults give access to and set as
 * current.
 */
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;

namespace Assets.Scripts.SniperCity.Behaviour.Weapons
{
    public class M24 : Weapon
    {
        private string _id = "rifle1";
        public override string Id
        {
            get
            {
                return _id;
            }
        }
    }
}
