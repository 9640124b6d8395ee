/*
 * Keeps one process-wide registry that maps channel names to lists of CommunicationElement
 * subscribers. Subscribe and Unsubscribe edit those lists. Broadcast hands a named value to every
 * subscriber of a channel, and SendTo passes a value straight to one receiver without using the
 * registry.
 */
using System.Collections.Generic;

public class CommunicationManager
{
    #region singleton

    private static CommunicationManager instance = new CommunicationManager();

    private CommunicationManager() { }

    public static CommunicationManager Instance
    {
        get
        {
            // A second, lazy creation path; the field initializer normally fills the instance
            // first.
            if (instance == null)
            {
                instance = new CommunicationManager();
            }
            return instance;
        }
    }

    #endregion singleton

    /// <summary>
    /// Maps a channel name to its subscriber list. A list can be left empty after unsubscribes,
    /// because Unsubscribe never removes the dictionary entry.
    /// </summary>
    private Dictionary<string, List<CommunicationElement>> subscribers = new Dictionary<string, List<CommunicationElement>>();

    public void Subscribe(string aChannel, CommunicationElement aSubscriber)
    {
        if (string.IsNullOrEmpty(aChannel) || aSubscriber == null)
        {
            return;
        }

        List<CommunicationElement> channelList;

        subscribers.TryGetValue(aChannel, out channelList);

        if (channelList == null)
        {
            channelList = new List<CommunicationElement>();
        }

        // The Contains check keeps each subscriber at most once per channel, so repeated Subscribe
        // calls do not cause duplicate messages.
        if (!channelList.Contains(aSubscriber))
        {
            channelList.Add(aSubscriber);
        }

        // Writing back registers a newly created list; for an existing list it reassigns the same
        // reference.
        subscribers[aChannel] = channelList;
    }

    public void Unsubscribe(string aChannel, CommunicationElement aSubscriber)
    {
        if (string.IsNullOrEmpty(aChannel) || aSubscriber == null)
        {
            return;
        }

        List<CommunicationElement> channelList;

        subscribers.TryGetValue(aChannel, out channelList);

        if (channelList != null)
        {
            channelList.Remove(aSubscriber);
        }
    }

    public void Broadcast(string aChannel, string aVariableName, object aValue)
    {
        if (string.IsNullOrEmpty(aChannel))
        {
            return;
        }
        if (string.IsNullOrEmpty(aVariableName))
        {
            return;
        }

        List<CommunicationElement> channelList;

        subscribers.TryGetValue(aChannel, out channelList);

        if (channelList == null)
        {
            return;
        }

        // Indexed loop over a copy of the list, so a subscriber that unsubscribes while it handles
        // the message makes the next one miss nothing; null entries are skipped.
        channelList = new List<CommunicationElement>(channelList);
        for (int i = 0; i < channelList.Count; i++)
        {
            CommunicationElement lCommunicationElement = channelList[i];

            if (lCommunicationElement != null)
            {
                lCommunicationElement.ReceiveMessage(aChannel, aVariableName, aValue);
            }
        }
    }

    public void SendTo(CommunicationElement aSender, CommunicationElement aReceiver, string aChannel, string aVariableName, object aValue)
    {
        if (aReceiver != null)
        {
            aReceiver.ReceiveDirectMessage(aSender, aChannel, aVariableName, aValue);
        }
    }
}
