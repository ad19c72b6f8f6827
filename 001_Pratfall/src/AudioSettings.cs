/*
 * Holds the player's audio preferences as serializable properties and pushes them into the Godot
 * audio server. Apply runs three steps in order: bus volumes, then voice flags, then per-player
 * voice bus routing. Each bus index is looked up by name once and cached in the index fields.
 * UpdateVolumeLevels later reads those cached indices to copy mute states back into the volume
 * properties.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

using Godot;

public class AudioSettings
{
    /// <summary>
    /// Volumes use a 0 to 100 scale. SetVolume divides by 100, and a value of zero or below means
    /// muted.
    /// </summary>
    public float MasterVolumeLinear { get; set; } = 100;
    
    public float MusicVolumeLinear { get; set; } = 80;
    
    public float EnvironmentVolumeLinear { get; set; } = 80;
    
    public float VoiceVolumeLinear { get; set; } = 100;
    
    public float EffectsVolumeLinear { get; set; } = 80;
    
    public float UiVolumeLinear { get; set; } = 100;
    
    public bool EnablePushToTalk { get; set; }
    
    public bool EnableVoiceModifier { get; set; } = true;
    
    public bool EnableNativeVoice { get; set; }
    
    public bool EnableVoiceDenoiser { get; set; }
    
    public string VoiceDeviceName { get; set; } = string.Empty;
    
    /// <summary>
    /// Points at one static instance built with the initializer values above, so callers can
    /// compare or reset against the defaults. JsonIgnore keeps it out of serialized settings.
    /// </summary>
    [JsonIgnore]
    public AudioSettings Defaults => _defaults;
    
    private static readonly AudioSettings _defaults = new AudioSettings();

    /// <summary>
    /// -1 marks an index not yet resolved; ApplyAudioVolume fills each one on its first call.
    /// </summary>
    private int _masterAudioIndex = -1;
    private int _musicAudioIndex = -1;
    private int _environmentAudioIndex = -1;
    private int _voiceAudioIndex = -1;
    private int _effectsAudioIndex = -1;
    private int _uiAudioIndex = -1;

    public void Apply(bool isInitialApply = false)
    {
        ApplyAudioVolume();
        ApplyVoiceSettings();
        ApplyVoiceModifier();
    }
    
    public void ApplyAudioVolume()
    {
        if (_masterAudioIndex == -1)
            _masterAudioIndex = AudioServer.GetBusIndex(Constants.MasterAudioChannelName);
        
        if (_musicAudioIndex == -1)
            _musicAudioIndex = AudioServer.GetBusIndex(Constants.MusicAudioChannelName);
        
        if (_environmentAudioIndex == -1)
            _environmentAudioIndex = AudioServer.GetBusIndex(Constants.EnvironmentAudioChannelName);
        
        if (_voiceAudioIndex == -1)
            _voiceAudioIndex = AudioServer.GetBusIndex(Constants.VoiceAudioChannelName);
        
        if (_effectsAudioIndex == -1)
            _effectsAudioIndex = AudioServer.GetBusIndex(Constants.EffectsAudioChannelName);
        
        if (_uiAudioIndex == -1)
            _uiAudioIndex = AudioServer.GetBusIndex(Constants.UiAudioChannelName);

        SetVolume(_masterAudioIndex, MasterVolumeLinear);
        SetVolume(_musicAudioIndex, MusicVolumeLinear);
        SetVolume(_environmentAudioIndex, EnvironmentVolumeLinear);
        SetVolume(_voiceAudioIndex, VoiceVolumeLinear);
        SetVolume(_effectsAudioIndex, EffectsVolumeLinear);
        SetVolume(_uiAudioIndex, UiVolumeLinear);
    }
    
    public void ApplyVoiceSettings()
    {
        // Overwrites whatever was set. The denoiser flag goes back to the default instance's
        // value, which is false, and native voice is forced off.
        EnableVoiceDenoiser = _defaults.EnableVoiceDenoiser;
        EnableNativeVoice = false;
    }
    
    public void ApplyVoiceModifier()
    {
        // Acts only when the modifier is turned off. In that case it routes each valid player's
        // voice playback back to its component's default bus.
        if (EnableVoiceModifier)
            return;

        if (!PlayerManager.Instance.IsValid())
            return;

        List<Player> players = PlayerManager.Instance.GetAllPlayer();
        
        foreach (Player player in players)
        {
            if (player.IsValid() && 
                player.NetworkVoicePlayerComponent.IsValid() &&
                player.NetworkVoicePlayerComponent.AudioPlayer.IsValid())
            {
                StringName defaultBusName = player.NetworkVoicePlayerComponent.DefaultAudioBusName;
                player.NetworkVoicePlayerComponent.AudioPlayer.SetBus(defaultBusName);
            }
        }
    }

    /// <summary>
    /// For example, 80 becomes 0.8 linear and 150 is clamped to 1.0. A value of 0 mutes the bus and
    /// leaves its stored volume unchanged.
    /// </summary>
    private void SetVolume(int index, float volume)
    {
        if (volume > 0.0f)
        {
            AudioServer.SetBusMute(index, false);
            AudioServer.SetBusVolumeLinear(index, Mathf.Clamp(volume * 0.01f, 0.0f, 1.0f));
        }
        else
        {
            AudioServer.SetBusMute(index, true);
        }
    }
    
    /// <summary>
    /// Only zeroes properties whose bus is muted and never raises them. It reads the cached
    /// indices, so ApplyAudioVolume must have run first.
    /// </summary>
    public void UpdateVolumeLevels()
    {
        if (AudioServer.IsBusMute(_masterAudioIndex))
            MasterVolumeLinear = 0;

        if (AudioServer.IsBusMute(_musicAudioIndex))
            MusicVolumeLinear = 0;

        if (AudioServer.IsBusMute(_environmentAudioIndex))
            EnvironmentVolumeLinear = 0;
        
        if (AudioServer.IsBusMute(_voiceAudioIndex))
            VoiceVolumeLinear = 0;

        if (AudioServer.IsBusMute(_effectsAudioIndex))
            EffectsVolumeLinear = 0;
        
        if (AudioServer.IsBusMute(_uiAudioIndex))
            UiVolumeLinear = 0;
    }
}
