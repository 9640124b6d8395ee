/*
 * Body hit zone: passes the damage unchanged to the linked HealthElement, tagged as a body kill.
 */
using Assets.Scripts.SniperCity;
using UnityEngine;

public class DamageBody : Damageable
{
    public HealthElement healthElement;

    #region Behaviour manipulation

    public override void Hit(int damage)
    {
        healthElement.ReceiveDamage(damage, Kill.Body);
    }

    #endregion

}
