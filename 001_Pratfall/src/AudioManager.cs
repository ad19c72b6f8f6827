using Godot;
using System.Collections.Generic;

/// <summary>
/// Plays one-shot sounds on pooled players it owns: AudioStreamPlayer3D for sounds at a world
/// position, AudioStreamPlayer for sounds without one. An idle player is reused; when all are busy a
/// new one is added, so the pools only grow.
/// </summary>
[GlobalClass]
public partial class AudioManager : Node
{
	public static AudioManager Instance;

	private readonly List<AudioStreamPlayer3D> _audioPlayers3D = new(16);
	private readonly List<AudioStreamPlayer> _audioPlayers = new(4);

	public override void _EnterTree()
	{
		base._EnterTree();
		Instance = this;
	}

	public void PlaySound(AudioStream sound, Vector3 position, AudioManagerPlayOptions options)
	{
		AudioStreamPlayer3D audioPlayer = GetAvailableAudioPlayer3D();
		audioPlayer.GlobalPosition = position;
		audioPlayer.Stream = sound;
		audioPlayer.Bus = options.BusName;
		audioPlayer.VolumeDb = options.VolumeDb;
		audioPlayer.Play();
	}

	public void PlaySound(AudioStream sound, AudioManagerPlayOptions options)
	{
		AudioStreamPlayer audioPlayer = GetAvailableAudioPlayer();
		audioPlayer.Stream = sound;
		audioPlayer.Bus = options.BusName;
		audioPlayer.VolumeDb = options.VolumeDb;
		audioPlayer.Play();
	}

	private AudioStreamPlayer3D GetAvailableAudioPlayer3D()
	{
		foreach (AudioStreamPlayer3D audioPlayer in _audioPlayers3D)
		{
			if (!audioPlayer.IsPlaying())
				return audioPlayer;
		}

		var newAudioPlayer = new AudioStreamPlayer3D();
		AddChild(newAudioPlayer);
		_audioPlayers3D.Add(newAudioPlayer);
		return newAudioPlayer;
	}

	private AudioStreamPlayer GetAvailableAudioPlayer()
	{
		foreach (AudioStreamPlayer audioPlayer in _audioPlayers)
		{
			if (!audioPlayer.IsPlaying())
				return audioPlayer;
		}

		var newAudioPlayer = new AudioStreamPlayer();
		AddChild(newAudioPlayer);
		_audioPlayers.Add(newAudioPlayer);
		return newAudioPlayer;
	}
}
