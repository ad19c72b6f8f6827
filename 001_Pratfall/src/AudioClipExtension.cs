using Godot;

/// <summary>
/// Plays AudioClips through AudioManager. These are extension methods so an unset (null) clip field
/// plays nothing instead of throwing.
/// </summary>
public static class AudioClipExtension
{
	/// <summary>
	/// Plays the clip at a world position and returns the index of the variant played, or -1 when
	/// nothing was played. An index of -1 (or one outside the variants) picks a random variant; a
	/// peer that is sent the returned index plays the same variant.
	/// </summary>
	public static int Play(this AudioClip clip, Vector3 position, int index = -1)
	{
		if (!GetStream(clip, ref index, out AudioStream stream))
			return -1;

		AudioManager.Instance.PlaySound(stream, position, GetOptions(clip));
		return index;
	}

	/// <summary>
	/// Plays the clip without a position, for sounds that belong to the screen rather than the
	/// world. The index picks the variant as in the positional overload.
	/// </summary>
	public static int Play(this AudioClip clip, int index = -1)
	{
		if (!GetStream(clip, ref index, out AudioStream stream))
			return -1;

		AudioManager.Instance.PlaySound(stream, GetOptions(clip));
		return index;
	}

	private static bool GetStream(AudioClip clip, ref int index, out AudioStream stream)
	{
		stream = null;
		if (!clip.IsValid() || clip.Streams == null || clip.Streams.Length == 0)
			return false;

		// RandRange is inclusive at both ends, so Length - 1 is the last variant.
		if (index < 0 || index >= clip.Streams.Length)
			index = GD.RandRange(0, clip.Streams.Length - 1);

		stream = clip.Streams[index];
		return true;
	}

	private static AudioManagerPlayOptions GetOptions(AudioClip clip)
	{
		return new AudioManagerPlayOptions
		{
			BusName = clip.Bus,
			VolumeDb = clip.VolumeDb
		};
	}
}
