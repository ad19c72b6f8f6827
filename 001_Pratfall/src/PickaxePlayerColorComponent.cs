/*
 * Tints one mesh surface with the owning player's color. On entering the tree it installs a
 * duplicate of that surface's active material as its override, so changes stay on this mesh; each
 * frame, only when the player's color differs from the last one applied, it writes that color
 * times four into the copy's albedo.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PickaxePlayerColorComponent : Node, IComponent
{
    [Export]
    public MeshInstance3D MeshInstance3D;
    [Export]
    public int MaterialIndex;

    private StandardMaterial3D _material;
    /// <summary>
    /// Starting at white means a player whose color is white never changes the material.
    /// </summary>
    private Color _lastColor = Colors.White;

    public override void _EnterTree()
    {
        base._EnterTree();
        _material = (StandardMaterial3D)MeshInstance3D.GetActiveMaterial(MaterialIndex).Duplicate();
        MeshInstance3D.SetSurfaceOverrideMaterial(MaterialIndex, _material);
    }

    public override void _Process(double delta)
    {
        var player = GetEntity<Player>();

        if (player.GetColor() != _lastColor)
        {
            _lastColor = player.GetColor();
            var c = _lastColor;
            _material.AlbedoColor = c * 4.0f;
        }
    }

    public IEntity Entity
    {
        get { return EcsHelper.GetEntityRef(ref __internalEntity, this); }
    }
    public T GetEntity<T>() where T : class { return EcsHelper.CastEntityTo<T>(Entity); }

    private IEntity __internalEntity;

    public ComponentType GetComponentType() { return ComponentType.PickaxePlayerColorComponent; }
    public void RegisterComponent() { EcsHelper.RegisterComponent(this); }
}
