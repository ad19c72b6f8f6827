/*
 * Picks one track from Tracks and plays it once when the entity starts. When Networked, the index
 * travels in a reliable network variable that OnReady registers and the authority writes in
 * OnStart. Otherwise the local TargetTrackIndex is used directly.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class AudioPlayerComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export] public AudioStreamPlayer3D AudioPlayer;
    [Export] public AudioStream[] Tracks;
    [Export] public int TargetTrackIndex;
    [Export] public bool Networked;

    private NetworkVarInt _targetTrack = new(0);

    private IEntity __internalEntity;

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

    public void OnReady()
    {
        if (Networked)
        {
            Entity.NetworkComponent.RegisterVar(_targetTrack, NetworkMessageSendOption.Reliable);
        }
        else
        {
            // The authority still writes the variable in OnStart, so its error reporting is
            // switched off when it is not registered.
            _targetTrack.EmitNetworkComponentError = false;
        }
    }

    public void OnStart()
    {
        if (Entity.NetworkComponent.HasAuthority())
            _targetTrack.Value = TargetTrackIndex;

        if (Networked)
            AudioPlayer.Stream = Tracks[_targetTrack];
        else
            AudioPlayer.Stream = Tracks[TargetTrackIndex];
        AudioPlayer.Play();
    }

    public ComponentType GetComponentType() => ComponentType.AudioPlayerComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    public override void _Notification(int what) => ProcessNotification(what);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
