/// <summary>
/// One dialog button: its caption and the action run before the dialog closes.
/// </summary>
public class EventButtonDetails
{
    public string Title;
    public UnityEngine.Events.UnityAction EventsAction;

    public EventButtonDetails()
    {
    }

}
