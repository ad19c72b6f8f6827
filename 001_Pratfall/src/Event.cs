/*
 * A shareable event resource: listeners Register delegates, and Trigger sends one payload to all
 * of them and counts the call.
 */
using Godot;

[GlobalClass]
public partial class Event : Resource
{
    public delegate void EventTriggered(object payload);

    private event EventTriggered Triggered;

    public int TriggeredCount { get; private set; }

    public void Trigger(object payload = null)
    {
        // With no listeners the trigger is dropped and TriggeredCount is left unchanged.
        if (Triggered == null)
        {
            return;
        }

        TriggeredCount++;
        Triggered(payload);
    }

    public void Register(EventTriggered callback)
    {
        Triggered += callback;
    }

    public void Unregister(EventTriggered callback)
    {
        Triggered -= callback;
    }
}
