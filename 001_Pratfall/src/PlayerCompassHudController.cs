/*
 * Places four compass labels along the top edge of the screen each frame. Each label goes to the
 * horizontal screen position where a point 100 units from the local player along a world axis
 * projects through that player's camera. Nothing updates while there is no valid local player.
 */
using Godot;

public partial class PlayerCompassHudController : Node
{
    public static PlayerCompassHudController Instance;

    [ExportGroup("Mappings")]
    [Export] public Label LabelN;
    [Export] public Label LabelE;
    [Export] public Label LabelS;
    [Export] public Label LabelW;

    public override void _EnterTree()
    {
        base._EnterTree();

        Instance = this;
    }


    public override void _Process(double delta)
    {
        if (!Player.LocalPlayer.IsValid()) return;

        var playerPos = Player.LocalPlayer.GlobalPosition;

        float distance = 100.0f;

        Vector3 worldPositionNorth = playerPos + Vector3.Back * distance;
        Vector3 worldPositionSouth = playerPos + Vector3.Forward * distance;
        Vector3 worldPositionWest = playerPos + Vector3.Left * distance;
        Vector3 worldPositionEast = playerPos + Vector3.Right * distance;

        UpdateCompassLabel(LabelN, worldPositionNorth);
        UpdateCompassLabel(LabelE, worldPositionWest);
        UpdateCompassLabel(LabelS, worldPositionSouth);
        UpdateCompassLabel(LabelW, worldPositionEast);

    }

    private void UpdateCompassLabel(Label label, Vector3 worldTarget)
    {
        var camera = Player.LocalPlayer.Camera;
        var viewportRect = GetViewport().GetVisibleRect().Size;
        var screenPos = camera.UnprojectPosition(worldTarget);

        // Godot cameras look down their local -Z, so the negated basis Z is the view direction; a
        // negative dot product means the target lies behind the camera, and the label is hidden.
        var camFwd = camera.GlobalTransform.Basis.Z * -1f;
        var toTarget = (worldTarget - camera.GlobalPosition).Normalized();
        var isBehind = toTarget.Dot(camFwd) < 0;

        var block = 30.0f;
        label.Visible = !isBehind;

        // Keeps labels 30 pixels inside each side: on a 1920-wide viewport X is clamped to
        // 30..1890, while Y is pinned to the top edge.
        screenPos.X = Mathf.Clamp(screenPos.X, block, viewportRect.X - block);
        screenPos.Y = 0;

        // Subtracting half the label size centres the label on the projected point.
        label.Position = screenPos - label.Size / 2;
    }
}
