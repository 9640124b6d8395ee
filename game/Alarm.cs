/*
 * Broadcasts this guard's remembered sniper on the shared sniper channel as variable sniper,
 * always succeeding.
 */
using RAIN.Action;
using RAIN.Core;
using RAIN.Representation;
using UnityEngine;

[RAINAction]
public class Alarm : RAINAction
{

    public override ActionResult Execute(AI ai)
    {
        CommunicationManager.Instance.Broadcast("sniperChannel", "sniper", ai.WorkingMemory.GetItem<GameObject>("sniper"));

        return ActionResult.SUCCESS;
    }
}
