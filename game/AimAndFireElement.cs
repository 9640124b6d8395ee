/*
 * A guard's weapon, as a RAIN custom element. SetAimTarget makes the AI's motor turn the guard to
 * the point. FireWeapon shoots at most once per Interval seconds of game time, each shot dealing
 * Damage to the sniper through ControllerGame.
 */
using Assets.Scripts.SniperCity.Controllers;
using RAIN.Core;
using UnityEngine;

[System.Serializable]
public class AimAndFireElement : CustomAIElement
{
    public float Interval = 1.5f;
    public float Damage = 2f;

    private float _nextShot;

    public void SetAimTarget(Vector3 aTarget)
    {
        AI.Motor.FaceTarget = aTarget;
    }

    public void FireWeapon()
    {
        if (Time.time < _nextShot)
        {
            return;
        }

        _nextShot = Time.time + Interval;
        ControllerGame.GetInstance().EnemyShoot(Damage);
    }
}
