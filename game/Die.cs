/*
 * Shuts down a killed guard. It removes the guard's colliders, deactivates its rig entity and
 * freezes its rigidbody, then reports the death to the game controller with its instance ID and
 * the health element's Kill value.
 */
using Assets.Scripts.SniperCity.Controllers;
using RAIN.Action;
using RAIN.Core;
using RAIN.Entities;

using UnityEngine;

[RAINAction]
public class Die : RAINAction
{
    public override ActionResult Execute(AI ai)
    {
        // eliminate all colliders from destroyed enemey
        Collider[] lColliders = ai.Body.GetComponentsInChildren<Collider>();
        foreach (Collider lColider in lColliders)
        {
            if (lColider != null)
            {
                // DestroyImmediate removes each collider within this call instead of at the end of
                // the frame.
                Object.DestroyImmediate(lColider);
            }
        }

        // disable and eliminate animations
        EntityRig lEntityRig = ai.Body.GetComponentInChildren<EntityRig>();
        if (lEntityRig != null)
        {
            // eliminate alls animations and anims nodes
            lEntityRig.Entity.DeactivateEntity();
        }

        // eliminate rigidbody physic simulation
        Rigidbody lRigidbody = ai.Body.GetComponent<Rigidbody>();
        if(lRigidbody != null)
        {
            // disable physics
            lRigidbody.isKinematic = true;
        }

        ControllerGame.GetInstance().EnemyDie(ai.Body.GetInstanceID(), ai.GetCustomElement<HealthElement>().Kill);

        return ActionResult.SUCCESS;
    }
}
