using Godot;

/// <summary>
/// How AudioManager plays a sound: on which bus and at which volume (0 dB when not set).
/// </summary>
public struct AudioManagerPlayOptions
{
	public StringName BusName;
	public float VolumeDb;
}
