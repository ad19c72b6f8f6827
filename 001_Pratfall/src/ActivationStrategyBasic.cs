/*
 * Turns entity and pickup events into activations. OnSetup subscribes to contact, death and
 * explosion events, and to the drop and pickup events of the interactable it is given. Each
 * handler calls CallActivate when its matching export flag is set. OnCleanup fires the destroy
 * activation first, then removes those subscriptions. The last drop records whether the item was
 * thrown, and that gates contact activations after a throw.
 */
using Godot;
using Godot.Collections;

[GlobalClass]
public partial class ActivationStrategyBasic : ActivationStrategy
{
    [Export] public bool OnReady;
    [Export] public bool OnDrop;
    [Export] public bool OnThrow;
    [Export] public bool OnPickup;
    [Export] public bool OnContact;
    [Export] public bool OnContactAfterThrow;
    [Export] public bool OnDeath;
    [Export] public bool OnDestroy;
    [Export] public bool OnExplosion;

    private bool _wasThrown;
    private InteractableComponent _interactable;

    protected override void OnSetup(IComponent component)
    {
        // One contact subscription serves both contact flags, and the handler tells them apart.
        if (OnContact || OnContactAfterThrow)
        {
	        if (Entity.ContactListenerComponent.IsValid())
		        Entity.ContactListenerComponent.OnNewContact += OnNewContact;
        }

        if (OnDeath && Entity.DeathComponent.IsValid())
	        Entity.DeathComponent.OnDeath += OnDeathCallback;
        
        if (OnExplosion && Entity.ExplosionComponent.IsValid())
	        Entity.ExplosionComponent.OnExplosion += OnExplosionCalback;

        // Drop and pickup hooks exist only when setup receives an InteractableComponent. Otherwise
        // _interactable stays null and OnThrow, OnDrop and OnPickup never fire.
        if (component is InteractableComponent interactable)
        {
	        _interactable = interactable;
	        _interactable.OnDropped += OnDropped;
	        _interactable.OnPickedUp += OnPickedUp;
        }

        // OnReady activates at once, after every subscription above is in place.
        if (OnReady)
	        CallActivate();
    }

	private void OnExplosionCalback(ExplosionComponent obj)
	{
		if (OnExplosion)
			CallActivate();
	}

	private void OnDeathCallback()
	{
		if (OnDeath)
			CallActivate();
	}

	protected override void OnCleanup()
    {
	    try
	    {
		    // The destroy activation runs before any handler is removed.
		    if (OnDestroy)
			    CallActivate();
		    
		    if (OnContact || OnContactAfterThrow)
		    {
			    // The entity's validity is checked before its components are touched, because
			    // cleanup can run when the entity is no longer valid.
			    if (Entity.IsEntityValid() && Entity.ContactListenerComponent.IsValid())
				    Entity.ContactListenerComponent.OnNewContact -= OnNewContact;
		    }
		    
			if (OnDeath && Entity.IsEntityValid() && Entity.DeathComponent.IsValid())
				Entity.DeathComponent.OnDeath -= OnDeathCallback;
			
			if (OnExplosion && Entity.IsEntityValid() && Entity.ExplosionComponent.IsValid())
				Entity.ExplosionComponent.OnExplosion -= OnExplosionCalback;
			
			
			if (_interactable.IsValid())
			{
				_interactable.OnDropped -= OnDropped;
				_interactable.OnPickedUp -= OnPickedUp;
			}

	    }
	    catch
	    {
		    // ignored
	    }
    }

    private void OnPickedUp(InteractableComponent interactable, InteractableHolderComponent holder)
    {
	    if (OnPickup)
		    CallActivate();
    }

    private void OnDropped(InteractableComponent interactable, InteractableHolderComponent holder, bool wasThrown)
    {
	    // This is stored before activating, so it reflects this drop. It keeps that value until
	    // the next drop, because a pickup does not clear it.
	    _wasThrown = wasThrown;
	    
	    if (wasThrown)
	    {
		    if (OnThrow)
			    CallActivate();
	    }
	    else
	    {
		    if (OnDrop)
			    CallActivate();
	    }
    }

    private void OnNewContact(PhysicsContact obj)
    {
	    if (OnContact)
		    CallActivate();
	    
	    // With both contact flags set, one contact after a throw calls CallActivate twice.
	    if (OnContactAfterThrow && _wasThrown)
			CallActivate();
    }
}
