/*
 * On start, subscribes this guard's CommunicationElement to the shared sniper channel.
 */
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class Subscriber : RAINAction
{
    public override void Start(AI ai)
    {
        base.Start(ai);

        ai.GetCustomElement<CommunicationElement>().SubscribeTo("sniperChannel");
    }
}
