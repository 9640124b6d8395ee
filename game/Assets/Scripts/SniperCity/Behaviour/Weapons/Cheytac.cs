/*
 * Weapon whose Id is "rifle5"; all firing, zoom and recoil behaviour comes unchanged from the
 * Weapon base class.
 */
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;

namespace Assets.Scripts.SniperCity.Behaviour.Weapons
{
    public class Cheytac : Weapon
    {
        private string _id = "rifle5";
        public override string Id
        {
            get
            {
                return _id;
            }
        }
    }
}
