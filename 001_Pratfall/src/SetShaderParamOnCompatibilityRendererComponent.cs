using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class SetShaderParamOnCompatibilityRendererComponent : Node, IComponent, ILifecycleHandler 
{
    [Export] public MeshInstance3D Mesh;
    [Export] public StringName ShaderParamBool;
    [Export] public bool Value;
    
    public void OnStart()
    {
        // The parameter is set once at start and only for the compatibility renderer; other
        // renderers keep the material's own value.
        if (GodotHelper.GetRenderer() == GodotRenderer.Compatibility)
        {
            // In GL compatibility Godot doesn't allow set_shader_parameter on ranges/sliders that are out of range so we need to custom make our own bool component
            var material = Mesh.GetActiveMaterial(0);
            // Only surface 0 is changed, and nothing happens if its material is not a
            // ShaderMaterial.
            if (material is ShaderMaterial shaderMaterial)
            {
                shaderMaterial.SetShaderParameter(ShaderParamBool, this.Value);
            }
        }
    }
    
    public override void _Notification(int what) => this.ProcessNotification(what);
}
