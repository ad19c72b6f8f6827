/*
 * Cross-fades background tracks, with one AudioStreamPlayer per MusicType value. _EnterTree maps
 * array index to MusicType and records each player's authored volume as its fade target.
 * FadeToMusic snapshots current volumes and starts a silent track at -80 dB. It then runs a
 * LerpJob over FadeDuration that raises the chosen track to its target and lowers the rest to -80
 * dB.
 */
using Godot;
using Godot.Collections;

[GlobalClass]
public partial class MusicManager : Node
{
    public static MusicManager Instance = null;
    [Export] public float FadeDuration = 2f;
    [Export] public AudioStreamPlayer[] MusicPlayerArray;
    private Dictionary<MusicType, AudioStreamPlayer> _musicPlayer = new();
    private Dictionary<MusicType, float> _targetVolumes = new();
    private JobHandle _fadeJob;
    private MusicType _lastMusicType;

    public override void _EnterTree()
    {
        base._EnterTree();
        Instance = this;
        // Index i becomes the MusicType, so array order must match enum order; invalid entries are
        // skipped and that type gets no player.
        for (int i = 0; i < MusicPlayerArray.Length; i++)
        {
            if (MusicPlayerArray[i].IsValid())
            {
                _musicPlayer.Add((MusicType)i, MusicPlayerArray[i]);
                _targetVolumes.Add((MusicType)i, MusicPlayerArray[i].GetVolumeDb());
            }
        }
    }

    public void FadeToMusic(MusicType type)
    {
        // Repeated requests for the current type return early so the running fade is not
        // restarted.
        if(type == _lastMusicType)
        {
            return;
        }
        _lastMusicType = type;
        // Cancelling the old fade first means the snapshot below starts from wherever that fade
        // left each volume.
        Job.Cancel(ref _fadeJob);
        Dictionary<MusicType, float> volumes = new();
        foreach(var kvp in _musicPlayer)
        {
            volumes.Add(kvp.Key, kvp.Value.GetVolumeDb());
        }
        if (!_musicPlayer[type].IsPlaying())
        {
            // -80 dB serves as the silence floor that fades start from and end at.
            _musicPlayer[type].VolumeDb = -80f;
            volumes[type] = -80f;
            _musicPlayer[type].Play();
        }
        _fadeJob = LerpJob.Create((j, p) => {
            foreach(var kvp in _musicPlayer)
            {
                if(kvp.Key == type)
                {
                    kvp.Value.VolumeDb = Mathf.Lerp(volumes[type], _targetVolumes[type], p);
                }
                else
                {
                    // p runs from 0 to 1; e.g. an outgoing track that was at 0 dB sits at -40 dB
                    // when p is 0.5.
                    kvp.Value.VolumeDb = Mathf.Lerp(volumes[kvp.Key], -80f, p);
                }
            }
        }, j => {
            // On completion, every non-selected player is stopped, so only the chosen track keeps
            // playing.
            foreach(var kvp in _musicPlayer)
            {
                if(kvp.Key != type)
                    kvp.Value.Stop();
            }
        }, FadeDuration);
    }
}
