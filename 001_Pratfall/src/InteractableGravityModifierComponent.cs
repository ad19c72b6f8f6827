/*
 * Makes a held item temporarily change the holder's gravity and shrink away until it is consumed.
 * The authoritative side sets a networked active flag on pickup or enable and clears it on drop or
 * disable, and while active it adds frame time to a networked duration. Change handlers on these
 * two registered values scale the listed nodes down, play or stop the sound, and set or restore
 * the holder's gravity scale. When the duration reaches Duration, the item deactivates and its
 * rigid body is freed.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[Meta(typeof(IComponent))]
public partial class InteractableGravityModifierComponent : Node
{
	#region Statics
	
	#endregion
	
	#region Enums
	
	#endregion

	#region Signals
	
	#endregion

	#region Export Variables
    
	[Export] public InteractableComponent Interactable;
	[Export] public float Duration = 5f;
	[Export] public float Gravity = -0.3f;
	[Export] public Node3D[] NodesToScale;
	[Export] public Vector3 Scale;
	[Export] public AudioStreamPlayer3D SoundPlayer;

	#endregion

	#region Public Variables
	#endregion

	#region Private Variables
	
	private Player _lastAffectedPlayer;

	private NetworkVarFloat _currentDuration =  new NetworkVarFloat(0);
	private NetworkVarBool _isActive = new NetworkVarBool(false);
	#endregion

	#region Godot Events
	public void OnReady()
	{
		Entity.NetworkComponent.RegisterVar(_currentDuration, NetworkMessageSendOption.Reliable);
		Entity.NetworkComponent.RegisterVar(_isActive, NetworkMessageSendOption.Reliable);

        _currentDuration.OnValueChanged += f =>
		{
			if (!this.IsValid())
				return;
			
			foreach(var c in NodesToScale)
			{
				if (c.IsValid())
				{
					// The factor falls linearly from 1 to 0 as elapsed time approaches Duration,
					// e.g. Scale (2,2,2), Duration 5, f 2.5 gives (1,1,1).
					Vector3 value = Scale * Mathf.Lerp(1f, 0f, Mathf.Clamp(f / Duration, 0f, 1f));
					// Each axis is floored at 0.01 so the node never reaches a zero scale, even
					// once f passes Duration.
					value.X = Mathf.Max(value.X, 0.01f);
					value.Y = Mathf.Max(value.Y, 0.01f);
					value.Z = Mathf.Max(value.Z, 0.01f);
					c.Scale = value;
				}
			}
		};
		_isActive.OnValueChanged += b =>
		{
			if (!this.IsValid())
				return;
			
			if (SoundPlayer.IsValid())
			{
				if (b)
				{
					if (!SoundPlayer.IsPlaying())
					{
						SoundPlayer.Play();
                    }
				}
				else if (SoundPlayer.IsPlaying())
				{
					SoundPlayer.Stop();
                }
			}

			// Gravity is applied only when this item and the holding player both have authority,
			// so one side writes GravityScale.
			if (Entity.NetworkComponent.HasAuthority())
			{
				if (Interactable.IsValid() && Interactable.CurrentInteractableHolder.IsValid())
				{
					var player = Interactable.CurrentInteractableHolder.GetEntity<Player>();
					
					if (player.IsValid() && player.NetworkComponent.HasAuthority())
					{
						if (b)
						{
							player.GravityScale = Gravity;
							// The player is remembered so ClearGravity can restore gravity after
							// the holder reference is gone.
							_lastAffectedPlayer = player;
						}
						else
						{
							player.GravityScale = 1f;
							_lastAffectedPlayer = null;
                        }
					}
				}
			}
		};
		
		Interactable.OnPickedUp += (component, arg2) =>
		{
			if (!this.IsValid())
				return;
			
			if (Entity.NetworkComponent.HasAuthority())
			{
				_isActive.Value = true;
			}
		};
		Interactable.OnEnabled += (component, arg2) =>
		{
			if (!this.IsValid())
				return;
			
			if (Entity.NetworkComponent.HasAuthority())
			{
				_isActive.Value = true;
			}
		};
		Interactable.OnDropped += (component, arg2, arg3) =>
		{
			if (!this.IsValid())
				return;

			if (Entity.NetworkComponent.HasAuthority())
			{
				_isActive.Value = false;
			}
			// Gravity is cleared on every drop, not only on the authoritative side.
			ClearGravity();
		};
		Interactable.OnDisabled += (component, arg2) =>
		{
			if (!this.IsValid())
				return;

			if (Entity.NetworkComponent.HasAuthority())
			{
				_isActive.Value = false;
			}
        };
	}

	public void OnUpdate(double delta)
	{
		if (Entity.NetworkComponent.HasAuthority())
		{
			if (_isActive.Value)
			{
				// Time accumulates only while active.
				_currentDuration.Value += (float)delta;
				if (_currentDuration.Value >= Duration)
				{
					_isActive.Value = false;
					
					// When time runs out, the rigid body returned by GetEntity is queued for
					// freeing, so the item disappears.
					GetEntity<RigidBody3D>().QueueFree();
				}
			}
		}
	}

	private void ClearGravity()
	{
		// GravityScale is reset only where that player has authority, but the reference is always
		// dropped, so repeated calls do nothing.
		if (_lastAffectedPlayer.IsValid())
		{
			if (_lastAffectedPlayer.NetworkComponent.HasAuthority())
			{
				_lastAffectedPlayer.GravityScale = 1f;                    
			}
			_lastAffectedPlayer = null;
		}
	}

	public void OnDestroy()
	{
		ClearGravity();
    }

	#endregion
	
	#region Public Methods
	public override void _Notification(int what) => this.ProcessNotification(what);
	#endregion

	#region Private Methods
	#endregion
}
