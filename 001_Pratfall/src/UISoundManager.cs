/*
 * Plays short UI sounds through a pool of AudioStreamPlayer children, and makes every Button added
 * to the scene tree play the click sound when pressed. The tree's NodeAdded event is subscribed on
 * entering the tree and removed on exit, and each button drops its handlers when it leaves. Play
 * looks up the stream for a sound type in the exported mappings and takes an idle pooled player,
 * creating one if all are busy. It then applies random pitch and volume jitter. Before a new sound
 * starts, any pooled player still playing the hover stream is stopped.
 */
using System;
using System.Collections.Generic;
using Godot;
using Godot.Collections;

[GlobalClass]
public partial class UISoundManager : Node
{
    /// <summary>
    /// Set in _Ready, so it stays null until this node is ready.
    /// </summary>
    public static UISoundManager Instance;

    [Export] public PackedScene AudioPlayer;
    [Export] public int AudioPlayerCount = 8;
    [Export] public UISoundTypeMapping[] SoundMappings;
    [Export] public float PitchVariance = 0.05f;
    [Export] public float VolumeVariance = 0.05f;

    private readonly RandomNumberGenerator _random = new RandomNumberGenerator();
    private readonly List<AudioStreamPlayer> _audioPlayers = new List<AudioStreamPlayer>(16);
    private int _lastPlayFrame;
    /// <summary>
    /// Stored once so that the same delegate instances can later be removed from each button with
    /// -=.
    /// </summary>
    private Action _onPressed;
    private Action _onMouseEntered;

    /// <summary>
    /// Defaults to false, so Play does nothing until something enables it.
    /// </summary>
    public bool IsEnabled { get; set; }
    
    public override void _EnterTree()
    {
        base._EnterTree();

        _onPressed = () => Play(UISoundType.Click);
        _onMouseEntered = () => { };

        GetTree().NodeAdded += OnNodeAdded;
    }

    public override void _Ready()
    {
        base._Ready();

        Instance    = this;
        ProcessMode = ProcessModeEnum.Always;

        for (int i = 0; i < AudioPlayerCount; i++)
        {
            CreateAudioPlayer();
        }
    }

    public override void _ExitTree()
    {
        base._ExitTree();

        GetTree().NodeAdded -= OnNodeAdded;
    }

    private void OnNodeAdded(Node node)
    {
        if (node.GetType() != typeof(Button) && !node.GetType().IsSubclassOf(typeof(Button))) { return; }

        if (node is Button button)
        {
            button.Pressed      += _onPressed;
            button.MouseEntered += _onMouseEntered;

            // Removes the shared handlers when the button leaves the tree, so the button no longer
            // calls into this manager.
            button.TreeExiting += (() =>
                                   {
                                       button.Pressed      -= _onPressed;
                                       button.MouseEntered -= _onMouseEntered;
                                   });
        }
    }

    public void Play(UISoundType soundType)
    {
        if (!IsEnabled) { return; }

        // Prevent playing multiple sounds in the same frame.
        int frame = Engine.GetFramesDrawn();

        if (frame == _lastPlayFrame) { return; }

        _lastPlayFrame = frame;

        CancelAllHoverSounds();

        UISoundTypeMapping soundMapping = GetSound(soundType);

        AudioStreamPlayer audioStreamPlayer = GetAvailableAudioPlayer();

        if (audioStreamPlayer.IsValid() && soundMapping.IsValid())
        {
            audioStreamPlayer.Stream      = soundMapping.AudioStream;
            // With PitchVariance at 0.05, the pitch scale falls in [0.95, 1.05]. Volume is spread
            // the same way, by plus or minus VolumeVariance around the mapping's Volume.
            audioStreamPlayer.PitchScale  = 1.0f + _random.RandfRange(-PitchVariance, PitchVariance);
            audioStreamPlayer.VolumeLinear = _random.RandfRange(soundMapping.Volume - VolumeVariance, soundMapping.Volume + VolumeVariance);
            audioStreamPlayer.Play();
        }
    }
    
    private void CancelAllHoverSounds()
    {
        AudioStream hoverSound = GetSound(UISoundType.Hover)?.AudioStream;

        if (hoverSound == null) { return; }
        
        foreach (AudioStreamPlayer audioPlayer in _audioPlayers)
        {
            if (audioPlayer.IsPlaying() && audioPlayer.Stream == hoverSound)
            {
                audioPlayer.Stop();
            }
        }
    }
    
    private UISoundTypeMapping GetSound(UISoundType soundType)
    {
        // Returns the first mapping with a matching type, so later duplicates are ignored. Returns
        // null when nothing matches.
        foreach (UISoundTypeMapping sound in SoundMappings)
        {
            if(sound.SoundType == soundType) { return sound; }
        }
        
        return null;
    }

    private AudioStreamPlayer GetAvailableAudioPlayer(bool createIfRequired = true)
    {
        foreach (AudioStreamPlayer audioStreamPlayer in _audioPlayers)
        {
            if (!audioStreamPlayer.IsPlaying()) { return audioStreamPlayer; }
        }

        // The pool grows when every player is busy and never shrinks.
        if (createIfRequired) { return CreateAudioPlayer(); }

        return null;
    }

    private AudioStreamPlayer CreateAudioPlayer()
    {
        AudioStreamPlayer audioStreamPlayer = AudioPlayer.Instantiate<AudioStreamPlayer>();
        audioStreamPlayer.Bus = Constants.BusNameUI;

        AddChild(audioStreamPlayer);
        _audioPlayers.Add(audioStreamPlayer);

        return audioStreamPlayer;
    }
}
