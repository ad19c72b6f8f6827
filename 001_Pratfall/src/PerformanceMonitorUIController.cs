using System.Collections.Generic;
using System.Text.Json;
using Godot;

/// <summary>
/// Debug performance monitor. Between Start and Stop it records every enabled monitor once per
/// frame; the enabled types and the sample limit are the savegame's debug settings. WriteToFile
/// stores the samples as JSON, one list per monitor name.
/// </summary>
public partial class PerformanceMonitorUIController : Control
{
	public static PerformanceMonitorUIController Instance;

	private readonly Dictionary<string, List<double>> _samples = new();
	private bool _isRunning;

	/// <summary>
	/// Adds the monitor to the root once; it joins the tree at the end of the frame.
	/// </summary>
	public static void Create()
	{
		if (Instance.IsValid())
		{
			return;
		}

		Instance = new PerformanceMonitorUIController();
		((SceneTree)Engine.GetMainLoop()).Root.CallDeferred(Node.MethodName.AddChild, Instance);
	}

	public void EnableMonitor(PerformanceMonitorType type)
	{
		var enabledTypes = SavegameManager.CurrentSavegame.DebugPerformanceMonitorEnabledTypes;
		if (!enabledTypes.Contains(type))
		{
			enabledTypes.Add(type);
		}
	}

	public void Start()
	{
		_samples.Clear();
		_isRunning = true;
	}

	public void Stop()
	{
		_isRunning = false;
	}

	public override void _Process(double delta)
	{
		if (!_isRunning)
		{
			return;
		}

		var savegame = SavegameManager.CurrentSavegame;
		foreach (var type in savegame.DebugPerformanceMonitorEnabledTypes)
		{
			if (!_samples.TryGetValue(type.ToString(), out var samples))
			{
				samples = new List<double>();
				_samples[type.ToString()] = samples;
			}

			samples.Add(Performance.GetMonitor((Performance.Monitor)type));

			// With the limit on, only the newest DebugPerformanceMonitorMaxSamples samples are kept.
			if (savegame.DebugPerformanceMonitorLimitSamples && samples.Count > savegame.DebugPerformanceMonitorMaxSamples)
			{
				samples.RemoveAt(0);
			}
		}
	}

	public void WriteToFile(string filePath)
	{
		using var file = FileAccess.Open(filePath, FileAccess.ModeFlags.Write);
		if (file == null)
		{
			Log.Error($"Failed to write performance samples: {FileAccess.GetOpenError()} ({filePath})");
			return;
		}

		file.StoreString(JsonSerializer.Serialize(_samples, new JsonSerializerOptions { WriteIndented = true }));
	}
}
