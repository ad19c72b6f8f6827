/*
 * Freezes an authority-owned rigid body while the voxel chunk under it is not loaded with a
 * collider, and stores its velocities when it freezes. Once the chunk is ready, a wait job of 1
 * restores the body. A wait job of 5, started when the body first reports a new unloaded chunk,
 * unfreezes it anyway. The static GlobalChunksLoaded flag makes every instance treat its chunk as
 * unloaded.
 */
using Godot;

[GlobalClass]
public partial class ChunkPhysicsObjectComponent : Node3D, IComponent, ILifecycleHandler {
  public static bool GlobalChunksLoaded = true;

  // This is a local value, can't be the same for all machines.
  public bool IsCurrentlyWaitingForLoad = false;

  private bool _isOutOfBounds;
  private bool _timedOut;
  private Vector3 _lastLinearVelocity;
  private Vector3 _lastAngularVelocity;
  private JobHandle _backInBoundsJob;
  private JobHandle _boundsTimeoutJob;
  private Vector3I _lastChunkPos;
  private RigidBody3D _root;

  public void OnStart() {
    _root = this.GetEntity<RigidBody3D>();
  }

  public void OnPhysicsUpdate(double delta) {
    if (Entity.NetworkComponent.HasAuthority() == false || ProceduralCaveComponent.Instance.IsValid() == false || ProceduralCaveComponent.Instance.VoxelField == null) {
      return;
    }

    var chunkPos = ProceduralCaveComponent.Instance.VoxelField.GetChunkIdFromWorldPosition(_root.GlobalPosition);
    var checkValue = ProceduralCaveComponent.Instance.VoxelField.IsChunkLoadedAndHasCollider(chunkPos);

    if (GlobalChunksLoaded == false)
      checkValue = false;

    if (checkValue == false) {
      // The timeout restarts only on a different chunk. For example, after it fires in chunk A,
      // the body stays unfrozen until it reaches another unloaded chunk B, which freezes it again.
      if (_lastChunkPos != chunkPos) {
        _lastChunkPos = chunkPos;
        _timedOut = false;
        Job.Cancel(ref _boundsTimeoutJob);
        _boundsTimeoutJob = WaitJob.Create((job) => {
          _timedOut = true;
          Unfreeze();
          _boundsTimeoutJob = JobHandle.Invalid;
        }, 5);
      }

      // Cancelling here stops a pending restore from unfreezing a body that has just dropped back
      // into an unloaded chunk.
      Job.Cancel(ref _backInBoundsJob);
      // Freeze every tick while unloaded until the timeout fires, but store velocity only on the first tick so the stored
      // value is the motion from before the freeze.
      if (_timedOut == false)
        _root.Freeze = true;
      if (_isOutOfBounds == false && _timedOut == false) {
        _isOutOfBounds = true;
        IsCurrentlyWaitingForLoad = true;
        _lastLinearVelocity = _root.LinearVelocity;
        _lastAngularVelocity = _root.AngularVelocity;
      }
    } else {
      Job.Cancel(ref _boundsTimeoutJob);
      _timedOut = false;

      if (_isOutOfBounds) {
        _isOutOfBounds = false;
        IsCurrentlyWaitingForLoad = false;
        // Only one restore job is queued at a time, and Unfreeze clears the handle when it runs.
        if (_backInBoundsJob.IsValid() == false) {
          _backInBoundsJob = WaitJob.Create((job) => {
            if (_root.IsValid())
              Unfreeze();
          }, 1);
        }
      }
    }
  }

  private void Unfreeze() {
    if (this.IsValid() == false) {
      return;
    }

    var parent = this.GetEntity<RigidBody3D>();
    parent.Freeze = false;
    // The restored velocities are the ones captured at the first frozen tick, so the body resumes
    // its earlier motion.
    parent.LinearVelocity = _lastLinearVelocity;
    parent.AngularVelocity = _lastAngularVelocity;

    _backInBoundsJob = JobHandle.Invalid;

    _isOutOfBounds = false;
  }

  [DebugAction("ChunkObject")]
  private void AddRandomImpulse () {
    // Debug action: pushes the body with a random impulse whose vertical part is never negative.
    var rigidBody = this.GetEntity<RigidBody3DEntity>();
    var impulseDirection = new Vector3((float)GD.RandRange(-1.0, 1.0), (float)GD.RandRange(0.0, 1.0), (float)GD.RandRange(-1.0, 1.0));
    rigidBody.ApplyCentralImpulseSafe(impulseDirection * 100000);
  }
}
