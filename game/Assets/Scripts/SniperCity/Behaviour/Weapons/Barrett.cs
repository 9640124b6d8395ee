/*
 * Weapon whose Id is "rifle4"; CreateWeapon uses Single, so exactly one scene weapon may carry
 * this id.
 */
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;

namespace Assets.Scripts.SniperCity.Behaviour.Weapons
{
    public class Barrett : Weapon
    {
        private string _id = "rifle4";
        public override string Id
        {
            get
            {
                return _id;
            }
        }
    }
}
