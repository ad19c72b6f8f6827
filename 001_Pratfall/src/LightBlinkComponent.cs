/*
 * Pulses a light and plays a beep once per blink interval while enabled; blinking turns on when
 * the entity's explosion component starts detonating and off when detonation stops or it explodes.
 * Blink speed rises over time up to a cap, so beeps come faster.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class LightBlinkComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public OmniLight3D Light;
	[Export] public float BlinkInterval = 0.5f;
	[Export] public Curve BlinkCurve;
	[Export] public bool Enabled = true;
	[Export] public float IntervalDecreasePerSecond;
	[Export] public float MaxBeepSpeed = 10;
	[Export] public AudioClip BeepSound;
	private float _currentSpeed = 1;
	
	private float _currentTime;
	private float _startingEnergy;
	private int _beepCounter;

	public void OnStart()
	{
		// Read before any blinking changes the energy, so it is the peak the curve scales.
		_startingEnergy = Light.LightEnergy;
		
		if (Entity.ExplosionComponent.IsValid())
		{
			Entity.ExplosionComponent.OnStartDetonation += EnableBlinking;
			Entity.ExplosionComponent.OnStopDetonation += DisableBlinking;
			Entity.ExplosionComponent.OnExplosion += DisableBlinking;
		}
	}

	public void OnDestroy()
	{
		if (Entity.ExplosionComponent.IsValid())
		{
			Entity.ExplosionComponent.OnStartDetonation -= EnableBlinking;
			Entity.ExplosionComponent.OnStopDetonation -= DisableBlinking;
			Entity.ExplosionComponent.OnExplosion -= DisableBlinking;
		}
	}

	public void OnUpdate(double delta)
	{
		Light.Visible = Enabled;
		
		if (Enabled)
		{
			// Speed keeps its value across disable and enable; with a rate of 1, after 2 s it is
			// 3, so a 0.5 interval beeps about every 0.17 s.
			_currentSpeed += (float)delta * IntervalDecreasePerSecond;
			_currentSpeed = Mathf.Clamp(_currentSpeed,0,MaxBeepSpeed);
			
			_currentTime += (float)delta * _currentSpeed;

			if (_currentTime > BlinkInterval)
			{
				_currentTime -= BlinkInterval;

				_beepCounter++;
				var Node3D = this.GetEntity<Node3D>();
				BeepSound.Play(Node3D.GlobalPosition);
			}

			// Lerp from zero equals the starting energy times the curve sampled at the interval's
			// phase, from 0 to 1.
			Light.LightEnergy = Mathf.Lerp(0f, _startingEnergy, BlinkCurve.Sample((_currentTime % BlinkInterval) / BlinkInterval));
		}
	}

	public void StartBlinking()
	{
		Enabled = true;
	}

	public void StopBlinking()
	{
		Enabled = false;
	}

	private void EnableBlinking(ExplosionComponent obj)
	{
		Enabled = true;
	}

	private void DisableBlinking(ExplosionComponent obj)
	{
		Enabled = false;
	}
}
