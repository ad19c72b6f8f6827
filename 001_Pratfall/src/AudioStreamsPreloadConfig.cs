/*
 * Warms up each configured audio stream by queueing, on the frame-budget asset loader, a task that
 * briefly plays and stops it on the given player.
 */
using Godot;

[Tool] [GlobalClass]
public partial class AudioStreamsPreloadConfig : Resource, IPreBuildCallback
{
	[Export] public AudioStream[] AudioStreams;

	public void PreloadAllAudioClips(AudioStreamPlayer audioPlayer, System.Action onComplete = null)
	{
		// On nothing to do, the callback still runs at once, so callers can always rely on it.
		if (AudioStreams == null || AudioStreams.Length == 0 || !audioPlayer.IsValid())
		{
			onComplete?.Invoke();
			return;
		}

		foreach (var audioStream in AudioStreams)
		{
			if (!audioStream.IsValid()) continue;
			FrameBudgetTaskRunner.AssetLoader.Add(() =>
			{
				audioPlayer.Stream = audioStream;
				audioPlayer.Play(0);
				audioPlayer.Stop();
				audioPlayer.Stream = null;
			});
		}

		// Queued after every clip task.
		FrameBudgetTaskRunner.AssetLoader.Add(() => onComplete?.Invoke());
	}
}
