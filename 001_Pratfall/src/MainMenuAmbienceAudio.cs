/*
 * Instantiates the ambience player from the exported prefab in _Ready and publishes itself as the
 * static Instance. SetPlaying starts playback from the beginning or stops it, and ignores calls
 * that match the current state or come when no player exists.
 */
using Godot;

[GlobalClass]
public partial class MainMenuAmbienceAudio : Node
{
    public static MainMenuAmbienceAudio Instance;

    [Export]
    public PackedScene MainMenuAudioPrefab;
    
    private AudioStreamPlayer _ambiencePlayer;

    public override void _Ready()
    {
        base._Ready();
        Instance = this;
        
        if (MainMenuAudioPrefab.IsValid())
        {
            _ambiencePlayer = MainMenuAudioPrefab.Instantiate<AudioStreamPlayer>();
            AddChild(_ambiencePlayer);
        }
    }

    public void SetPlaying(bool isPlaying)
    {
        if (!_ambiencePlayer.IsValid())
            return;

        if (_ambiencePlayer.IsPlaying() == isPlaying)
            return;

        if (isPlaying)
        {
            _ambiencePlayer.Play(0.0f);
            return;
        }
        
        _ambiencePlayer.Stop();
    }
}
