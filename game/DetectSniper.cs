/*
 * Picks the closest sensed sniper and stores it in the AI's working memory under a variable name
 * resolved once at start. Start turns the SniperVariable expression into that name. Execute reuses
 * any value already stored, so once a sniper is known, later runs skip sensing.
 */
using UnityEngine;
using System.Collections.Generic;

using RAIN.Action;
using RAIN.Core;
using RAIN.Entities.Aspects;
using RAIN.Perception.Sensors;
using RAIN.Representation;

[RAINAction("Detect Sniper")]
public class DetectSniper : RAINAction
{
    public Expression SniperVariable = new Expression();

    private string _sniperVariableName;
    private GameObject _sniper;

    public override void Start(AI ai)
    {
        base.Start(ai);

        _sniperVariableName = null;
        if (SniperVariable.IsValid)
        {
            if (SniperVariable.IsVariable)
            {
                _sniperVariableName = SniperVariable.VariableName;
            }
            else if (SniperVariable.IsConstant)
            {
                // A constant expression is evaluated to a string, and that string is used as the
                // variable name itself.
                _sniperVariableName = SniperVariable.Evaluate<string>(ai.DeltaTime, ai.WorkingMemory);
            }
        }
    }

    public override ActionResult Execute(AI ai)
    {
        // Any non-null value already stored under the name succeeds at once, without sensing.
        if (ai.WorkingMemory.GetItem(_sniperVariableName) != null)
        {
            return ActionResult.SUCCESS;
        }

        if (string.IsNullOrEmpty(_sniperVariableName))
        {
            return ActionResult.FAILURE;
        }

        GameObject lSniper = null;
        float lMinDistance = float.MaxValue;

        IList<RAINAspect> lSnipers = ai.Senses.Sense("eyes", "aSniper", RAINSensor.MatchType.ALL);

        foreach (RAINAspect lAspect in lSnipers)
        {
            if (lAspect == null)
            {
                continue;
            }

            float lDistance = Vector3.Distance(ai.Body.transform.position, lAspect.Position);

            // Strict less-than keeps the first of equally distant snipers. An empty sense result
            // leaves lSniper null, which is still stored and yields FAILURE.
            if (lDistance < lMinDistance)
            {
                lSniper = lAspect.Entity.Form;
                lMinDistance = lDistance;
            }
        }

        _sniper = lSniper;

        ai.WorkingMemory.SetItem(_sniperVariableName, _sniper);

        return _sniper != null ? ActionResult.SUCCESS : ActionResult.FAILURE;
    }
}
