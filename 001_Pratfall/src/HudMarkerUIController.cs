/*
 * Positions an on-screen HUD control for each HudMarkerComponent reported by NodeInstanceRegistry,
 * once per lifecycle update. Each update frees and drops markers that are no longer valid, adopts
 * newly reported ones by reparenting their Control under this node, then shows, hides or places
 * each one. Placement projects the marker's world position through the viewport's 3D camera, and
 * markers out of view can instead be pinned to the screen edge along their direction from the
 * camera. Nothing runs while the local player or the camera is invalid.
 */
using Godot;

[GlobalClass]
public partial class HudMarkerUIController : Control, ILifecycleHandler
{
    public static HudMarkerUIController Instance;

    private readonly System.Collections.Generic.List<HudMarkerComponent> _markers = new();
    private System.Action<HudMarkerComponent> _getInstancesCallback;

    public override void _EnterTree()
    {
        base._EnterTree();

        Instance = this;
        // Assigned once so every registry call reuses the same delegate instead of converting the
        // method group again on each update.
        _getInstancesCallback ??= OnGetInstances;
    }

    public void OnUpdate(double delta)
    {
        if (!Player.LocalPlayer.IsValid() || !GetViewport().GetCamera3D().IsValid())
        {
            return;
        }

        for (var i = 0; i < _markers.Count; i++)
        {
            if (!_markers[i].IsValid())
            {
                _markers[i].Control.QueueFree();
                // The decrement keeps the loop on the element that shifted down into the removed
                // slot, so no marker is skipped.
                _markers.RemoveAt(i--);
            }
        }

        NodeInstanceRegistry.Instance.GetInstances(_getInstancesCallback);
    }

    private void OnGetInstances(HudMarkerComponent marker)
    {
        // Contains is a linear scan of the list, so each reported marker costs time proportional
        // to the number of tracked markers.
        if (!_markers.Contains(marker))
        {
            // Reparent if hasn't been yet
            // Technically in this particular case you might wanna return, but I'm writing it more generally here in case I ever need to do more than this also
            marker.Control.Reparent(this);
            _markers.Add(marker);
        }

        if (ShouldShowMarker(marker))
        {
            // Setup marker Control appearance
            marker.Control.Visible = true;

            if (ConvertWorldPositionToScreenPosition(marker.GlobalPosition, out var screenPos))
            {
                // Marker is in front and within the view, show it normally
                marker.Control.GlobalPosition = screenPos - marker.Control.PivotOffset;
            }
            else
            {
                if (marker.ShowOffScreenAtBorder)
                {
                    // Marker is behind and/or outside the view
                    var snapScreenPos = SnapScreenPositionToBorders(marker.GlobalPosition) - marker.Control.PivotOffset;
                    // Keeps the whole control inside this node's rect, e.g. with Size.X 1920 and a
                    // control 64 wide, X is limited to 0..1856.
                    snapScreenPos.X = Mathf.Clamp(snapScreenPos.X, 0, Size.X - marker.Control.Size.X);
                    snapScreenPos.Y = Mathf.Clamp(snapScreenPos.Y, 0, Size.Y - marker.Control.Size.Y);
                    marker.Control.GlobalPosition = snapScreenPos;
                }
                else
                {
                    marker.Control.Visible = false;
                }
            }
        }
        else
        {
            marker.Control.Visible = false;
        }
    }

    private bool ShouldShowMarker(HudMarkerComponent marker)
    {
        // Hide when not enabled
        if (!marker.Enabled)
        {
            return false;
        }

        // Hide when not within distance
        if (marker.MaxDistance > 0 && Player.LocalPlayer.GlobalPosition.DistanceSquaredTo(marker.GlobalPosition) > marker.MaxDistance * marker.MaxDistance)
        {
            return false;
        }

        if (marker.MinDistance > 0 && Player.LocalPlayer.GlobalPosition.DistanceSquaredTo(marker.GlobalPosition) < marker.MinDistance * marker.MinDistance)
        {
            return false;
        }

        return true;
    }

    private bool ConvertWorldPositionToScreenPosition(Vector3 worldPos, out Vector2 screenPos)
    {
        var cam = GetViewport().GetCamera3D();

        // Projected from the real position, before any pull-in below, so the marker is drawn where
        // the object actually is.
        screenPos = cam.UnprojectPosition(worldPos);

        const float maxDistance = 40f;
        // Distant points are moved to 40 units from the camera along the same direction, so only
        // direction decides the frustum test, e.g. a point 100 units ahead is tested at 40.
        if (worldPos.DistanceSquaredTo(cam.GlobalPosition) > maxDistance * maxDistance)
        {
            worldPos = (worldPos - cam.GlobalPosition).Normalized() * maxDistance + cam.GlobalPosition;
        }

        return cam.IsPositionInFrustum(worldPos);
    }

    private Vector2 SnapScreenPositionToBorders(Vector3 worldPos)
    {
        var cam = GetViewport().GetCamera3D();

        var screenCenter = Size / 2;
        var relativePos = (worldPos - cam.GlobalPosition).Normalized();
        // The inverse basis turns the world direction into camera space; Y is negated because
        // screen Y grows downward, and Z is dropped, so points behind still get an X/Y direction.
        var camSpacePos = cam.GlobalTransform.Basis.Inverse() * relativePos;
        var screenDir = new Vector2(camSpacePos.X, -camSpacePos.Y).Normalized();
        // A target straight ahead or behind gives a zero direction, so it falls back to the bottom
        // edge.
        if (screenDir.IsEqualApprox(Vector2.Zero))
        {
            screenDir = Vector2.Down;
        }

        // Half the screen diagonal always reaches an edge, e.g. 1920x1080 gives a length of about
        // 1101, so a rightward direction lands at (2061, 540) and is clamped to (1920, 540).
        var length = screenCenter.Length();
        var snapPos = screenCenter + screenDir * length;

        return new Vector2(Mathf.Clamp(snapPos.X, 0, Size.X), Mathf.Clamp(snapPos.Y, 0, Size.Y));
    }

    #region Lifecycle

    /// <summary>
    /// Hands every engine notification to the lifecycle extension, which drives OnUpdate according
    /// to GetUpdateType.
    /// </summary>
    public override void _Notification(int what) => this.ProcessNotification(what);

    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;

    #endregion Lifecycle
}
