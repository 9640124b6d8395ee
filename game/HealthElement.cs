/*
 * A guard's health, as a RAIN custom element. On init it links itself to the guard's body and head
 * hit zones. A hit lowers Health; the hit that takes it to 0 or less records its kill kind and
 * marks the AI's working memory dead, once.
 */
using Assets.Scripts.SniperCity;
using RAIN.Core;

[System.Serializable]
public class HealthElement : CustomAIElement
{
    public int Health = 100;
    public Kill Kill;

    public override void AIInit()
    {
        base.AIInit();

        foreach (DamageBody lZone in AI.Body.GetComponentsInChildren<DamageBody>())
        {
            lZone.healthElement = this;
        }
        foreach (DamageHead lZone in AI.Body.GetComponentsInChildren<DamageHead>())
        {
            lZone.healthElement = this;
        }
    }

    public void ReceiveDamage(int damage, Kill kill)
    {
        // Hits on a dead guard change nothing, so the first kill kind stays.
        if (Health <= 0)
        {
            return;
        }

        Health -= damage;
        if (Health <= 0)
        {
            Kill = kill;
            AI.WorkingMemory.SetItem("dead", true);
        }
    }
}
