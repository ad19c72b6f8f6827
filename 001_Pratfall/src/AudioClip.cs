using Godot;

/// <summary>
/// A sound as components export it: one or more variants of which each play picks one (see
/// AudioClipExtension.Play), with the volume and bus they are played at.
/// </summary>
[GlobalClass]
public partial class AudioClip : Resource
{
	[Export] public AudioStream[] Streams;
	[Export] public float VolumeDb;
	[Export] public StringName Bus = Constants.BusNameEffects;
}
