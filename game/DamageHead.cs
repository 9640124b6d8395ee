/*
 * Head hit zone: passes double damage to the linked HealthElement, tagged as a headshot; a hit of
 * 10 deals 20.
 */
using Assets.Scripts.SniperCity;
using UnityEngine;

public class DamageHead : Damageable
{
    public HealthElement healthElement;

    #region Behaviour manipulation

    public override void Hit(int damage)
    {
        healthElement.ReceiveDamage(damage*2, Kill.Headshot);
    }

    #endregion

}
