/*
 * Turns a water effect on the game audio bus on while at least one registered water area exists.
 * Areas register and unregister themselves, and each change, as well as start and destroy,
 * recomputes the effect state.
 */
using Godot;
using System;
using System.Collections.Generic;

[GlobalClass]
public partial class WaterAudioManager : Node, ILifecycleHandler
{
	public static WaterAudioManager Instance;

	[Export] public int GameBusIndex = 1;
	[Export] public int WaterEffectBusIndex = 1;

	private List<Node3D> _waterBubbles = new List<Node3D>();
	
	public void OnReady()
	{
		Instance = this;
	}

	public void OnStart()
	{
		UpdateWaterAudioEffect();
	}

	public void OnDestroy()
	{
		UpdateWaterAudioEffect();
	}
	
	public void RegisterWaterArea(Node3D waterArea)
	{
		if (!_waterBubbles.Contains(waterArea))
		{
			_waterBubbles.Add(waterArea);
		}
		UpdateWaterAudioEffect();
	}
	
	public void UnregisterWaterArea(Node3D waterArea)
	{
		_waterBubbles.Remove(waterArea);
		UpdateWaterAudioEffect();
	}
	
	private void UpdateWaterAudioEffect()
	{
		// remove null / invalid water bubbles
		for (int i = 0; i < _waterBubbles.Count; i++)
		{
			if (!_waterBubbles[i].IsValid())
			{
				// The i-- keeps the index on the element that shifted into the removed slot, so no
				// entry is skipped.
				_waterBubbles.RemoveAt(i--);
			}
		}
		
		AudioServer.SetBusEffectEnabled(GameBusIndex, WaterEffectBusIndex, _waterBubbles.Count > 0);
	}
}
