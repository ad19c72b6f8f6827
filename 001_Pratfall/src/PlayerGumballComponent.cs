/*
 * Drives a networked gum bubble that grows in steps and pops. The authority owns two synced
 * variables: a step index into ScaleStates and a visibility flag. Every peer reacts to their
 * change callbacks by toggling the bubble visual and lerping its scale over ScaleDuration along
 * ScaleCurve. BlowOnce advances the step, or pops when the step is already at the last index. Pop
 * sends a reliable pop event and resets both variables on the authority. Other peers run Pop when
 * that event arrives, and every call plays the pop sound and particles.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerGumballComponent : Node3D, IComponent
{
	[Export] public AudioClip BlowClip;
	[Export] public AudioClip PopClip;
	
	[Export] public Node3D GumballPosition;
	[Export] public GpuParticles3D PopParticles;
	
	[Export] public Node3D GumBubble;
	[Export] public Node3D GumBubbleVisual;
	[Export] public Node3D LocalGumball;
	[Export] public float[] ScaleStates;
	[Export] public Curve ScaleCurve;

	private JobHandle _scaleJob;
	/// <summary>
	/// Holds the index of the last step applied and is used as the lerp start. It is 0 until the
	/// first change.
	/// </summary>
	private int _oldScale = 0;
	
	[Export] public float ScaleDuration = 1f;
	
	private NetworkVarInt _currentScale = new(0);
	private NetworkVarBool _visible = new(false);

	public bool IsBubbleVisible => _visible.Value;
	
	public void OnReady()
	{
		Entity.NetworkComponent.RegisterVar(_currentScale);
		Entity.NetworkComponent.RegisterVar(_visible);
		
		_visible.OnValueChanged += b =>
		{
			GumBubbleVisual.Visible = b;
		};

		_currentScale.OnValueChanged += i =>
		{
			// Step 0 is the reset after a pop, so shrinking back plays no blow sound.
			if (i != 0)
			{
				BlowClip.Play(GumballPosition.GlobalPosition);
			}

			// The lerp starts at the previous step's scale, not at the bubble's current scale. For
			// example, with ScaleStates [0, 0.5, 1] and a change from 1 to 2, the bubble lerps
			// from 0.5 to 1, even if the earlier lerp was cut short partway.
			var fromScale = ScaleStates[_oldScale] * Vector3.One;
			
			Job.Cancel(ref _scaleJob);
			
			_scaleJob = LerpJob.Create((j, d) =>
			{
				// The job can outlive this node, so the callback touches the bubble only while
				// this component is still valid.
				if (this.IsValid())
				{
					GumBubble.Scale = fromScale.Lerp(Vector3.One * ScaleStates[i], ScaleCurve.Sample(d));
				}
			}, null, ScaleDuration);

			_oldScale = i;
		};
	}

	public void OnStart()
	{
		if (Entity.NetworkComponent.HasAuthority())
		{
			// On the owning peer the bubble is moved under LocalGumball; other peers leave it
			// where it sits in the scene.
			GumBubble.Reparent(LocalGumball);
		}
		
		Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
	}

	public void OnDestroy()
	{
		Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
	}

	private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
	{
		if (eventId == Constants.EventIdGumballPop)
		{
			Pop();
		}
	}

	public bool BlowOnce()
	{
		if (Entity.NetworkComponent.HasAuthority())
		{
			_visible.Value = true;
			
			// With three states, the first two calls grow the index to 1 and then 2. The third
			// call pops and returns false.
			if (_currentScale.Value >= ScaleStates.Length-1)
			{
				Pop();
				return false;
			}

			_currentScale.Value += 1;
			return true;
		}

		// Peers without authority change nothing and report true.
		return true;
	}

	public void Pop()
	{
		if (Entity.NetworkComponent.HasAuthority())
		{
			Entity.NetworkComponent.SendEvent(
				Constants.EventIdGumballPop, new NetworkEvent(), 
				NetworkMessageSendOption.Reliable, "Constants.EventIdGumballPop");
			
			_visible.Value = false;
			_currentScale.Value = 0;
		}

		PopClip.Play(GumballPosition.GlobalPosition);

		if (PopParticles.IsValid())
		{
			PopParticles.Restart();
		}
	}
}
