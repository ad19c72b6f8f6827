/*
 * Replicates physics contacts from the network authority to the other peers. On the authority,
 * each new contact is sent as an event carrying position, normal and velocity, and receiving peers
 * replay it through TriggerNewContact. A reliably synced flag, which the activation callback sets
 * only on the authority, decides whether locally detected contacts count as confirmed. The flag is
 * registered in OnReady, before OnStart subscribes the handlers.
 */
using Godot;

[RequireComponent<ContactListenerComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class NetworkContactComponent : Node, IComponent, ILifecycleHandler
{
    /// <summary>
    /// Starts false, so until activation fires every peer confirms its own contacts.
    /// </summary>
    private NetworkVarBool _networkedEnabled = new(false);

    [Export] public InteractableComponent InteractableComponent;
    [Export] public ActivationStrategy Activation;

    private IEntity __internalEntity;

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_networkedEnabled, NetworkMessageSendOption.Reliable);

        Activation = Activation.Instantiate(Entity, InteractableComponent, (_, _) =>
        {
            if (Entity.NetworkComponent.HasAuthority())
            {
                _networkedEnabled.Value = true;
            }
        });
    }

    public void OnStart()
    {
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
        Entity.ContactListenerComponent.OnNewContact += OnNewContact;
        Entity.ContactListenerComponent.GetIsConfirmed += contact =>
        {
            // With the flag true, a peer without authority returns false and the authority returns
            // true; with it false, every peer returns true.
            return !_networkedEnabled.Value || Entity.NetworkComponent.HasAuthority();
        };
    }

    public void OnDestroy()
    {
        Activation.CleanupIfNotNull();

        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
        Entity.ContactListenerComponent.OnNewContact -= OnNewContact;
    }

    private void OnNewContact(PhysicsContact obj)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            Entity.NetworkComponent.SendEvent(Constants.EventIdTriggerContact,
                new NetworkEvent<Vector3, Vector3, Vector3>(obj.Position, obj.Normal, obj.Velocity));
        }
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdTriggerContact)
        {
            var ev = eventData.GetEvent<NetworkEvent<Vector3, Vector3, Vector3>>();
            // The event carries no body, so Body is null, and the contact arrives already
            // confirmed.
            Entity.ContactListenerComponent.TriggerNewContact(new PhysicsContact
            {
                Position = ev.Value1, Normal = ev.Value2, Velocity = ev.Value3, Body = null, IsConfirmed = true
            });
        }
    }
}
