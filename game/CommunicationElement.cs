/*
 * A guard's messaging, as a RAIN custom element: it subscribes itself to channels through
 * CommunicationManager, and every value it receives, broadcast or direct, goes into its AI's
 * working memory under the given name.
 */
using RAIN.Core;

[System.Serializable]
public class CommunicationElement : CustomAIElement
{
    public void SubscribeTo(string aChannel)
    {
        CommunicationManager.Instance.Subscribe(aChannel, this);
    }

    public void ReceiveMessage(string aChannel, string aVariableName, object aValue)
    {
        AI.WorkingMemory.SetItem(aVariableName, aValue);
    }

    public void ReceiveDirectMessage(CommunicationElement aSender, string aChannel, string aVariableName, object aValue)
    {
        AI.WorkingMemory.SetItem(aVariableName, aValue);
    }
}
