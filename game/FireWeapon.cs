/*
 * Aims the guard's weapon at the sniper held in working memory and fires once the motor reports
 * facing its face target. Start caches the AimAndFireElement. Execute fails only when that element
 * is missing, and otherwise succeeds whether or not a shot is fired.
 */
using RAIN.Action;
using RAIN.Core;
using RAIN.Entities;
using RAIN.Entities.Aspects;
using UnityEngine;

[RAINAction]
public class FireWeapon : RAINAction
{
    private AimAndFireElement _aimAndFire;

    public override void Start(AI ai)
    {
        base.Start(ai);

        // The null check keeps the cached element when this action starts again.
        if (_aimAndFire == null)
        {
            _aimAndFire = ai.GetCustomElement<AimAndFireElement>();
        }
    }

    public override ActionResult Execute(AI ai)
    {
        if (_aimAndFire == null)
        {
            return ActionResult.FAILURE;
        }

        // set the new target to shoot
        GameObject lSniper = ai.WorkingMemory.GetItem<GameObject>("sniper");
        // With no sniper stored, no new aim target is set, but the facing check below still runs
        // and can fire.
        if (lSniper != null)
        {
            RAINAspect lTargetAspect = null;
            // if sniper has a prefab with entity rig assigned, get his aSniper aspect
            EntityRig lSniperEntityRig = lSniper.GetComponentInChildren<EntityRig>();
            if (lSniperEntityRig != null)
            {
                lTargetAspect = lSniperEntityRig.Entity.GetAspect("aSniper");
            }

            if (lTargetAspect == null)
            {
                // if sniper's prefab doesn't use entity rig, you need to set the aspect to aim by other way 
                // is the position + some height (actually I'm testing directly if there is entityRig, in other case will be sniper's bottom)
                // this is needed for some other modifications
                _aimAndFire.SetAimTarget(lSniper.transform.position + new Vector3(0, 1.5f, 0));
            }
            else
            {
                _aimAndFire.SetAimTarget(lTargetAspect.Position);
            }
        }

        if (ai.Motor.IsFacingFaceTarget)
        {
            // FIRE !!!
            _aimAndFire.FireWeapon();
        }
        
        return ActionResult.SUCCESS;
    }
}
