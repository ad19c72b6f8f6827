using System;
using Godot;

/// <summary>
/// Hands the contacts its entity's body reports on to the components that listen for them.
/// </summary>
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class ContactListenerComponent : Node, IComponent
{
    public event Action<PhysicsContact> OnNewContact;

    /// <summary>
    /// Decides whether a new contact counts as confirmed; when unset, every contact does.
    /// </summary>
    public Func<PhysicsContact, bool> GetIsConfirmed;

    public Action<PhysicsDirectBodyState3D> OnIntegrateForces;

    public void TriggerNewContact(PhysicsContact contact)
    {
        OnNewContact?.Invoke(contact);
    }
}
