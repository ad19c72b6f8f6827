/*
 * Makes the first surface of a mesh pulse its emission in EmissiveColor, between MinIntensity and
 * MaxIntensity, at BlinkSpeed cycles per second. _Ready gives the mesh a material of its own
 * before _Process starts changing it every frame, and _time accumulates frame deltas to drive the
 * sine wave. The component uses the plain _Ready and _Process callbacks rather than the lifecycle
 * handler the other components use.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class EmissiveLightComponent : Node, IComponent
{
    [ExportGroup("Mappings")]
    [Export] public MeshInstance3D MeshInstance;

    [ExportGroup("Settings")] 
    [Export] public float BlinkSpeed = 0.25f;
    [Export] public Color EmissiveColor = Colors.Red;
    [Export] public float MinIntensity = 0.1f;
    [Export] public float MaxIntensity = 1.0f;

    private StandardMaterial3D _material;
    private double _time;

    public override void _Ready()
    {
        base._Ready();
        // Duplicating the override means other meshes that share that material don't blink as
        // well. Any existing override has to be a StandardMaterial3D for the cast to succeed.
        _material = (StandardMaterial3D)MeshInstance.GetSurfaceOverrideMaterial(0)?.Duplicate() ?? new StandardMaterial3D();
        if (MeshInstance.GetSurfaceOverrideMaterial(0) == null)
        {
            // _Process turns emission on every frame as well, so this only affects how the
            // material looks before the first frame.
            _material.EmissionEnabled = true;
        }
        MeshInstance.SetSurfaceOverrideMaterial(0, _material);
    }

    public override void _Process(double delta)
    {
        _time += delta;
        // Blink effect
        float intensity = Mathf.Lerp(MinIntensity, MaxIntensity, (Mathf.Sin((float)_time * BlinkSpeed * Mathf.Pi * 2) + 1) / 2);
        _material.EmissionEnabled = true;
        _material.Set(Constants.EmissionEnergyMultiplierParam, intensity);
        _material.Set(Constants.EmissionParam, EmissiveColor);
    }

    #region ECS
    private IEntity __internalEntity;
    public IEntity Entity
    {
        get => EcsHelper.GetEntityRef(ref __internalEntity, this);
    }

    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    
    public ComponentType GetComponentType() => ComponentType.EmissiveLightComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent<EmissiveLightComponent>(this);
    #endregion
}
