/*
 * Every frame, keeps a separate stencil viewport and camera in step with the parent's viewport,
 * matching its visible size and 3D scaling and copying its camera's field of view and global
 * transform.
 */
using Godot;



public partial class StencilViewportManager : SubViewport
{
	[Export]
	private SubViewport StencilViewport;
	[Export]
	private Camera3D StencilCamera;

	public override void _Process(double delta)
	{
		var root_vp = GetParent().GetViewport();
		var root_camera = root_vp.GetCamera3D();

		// Resizes only on a change, so there is no resize or log line every frame.
		if (StencilViewport.Size != root_vp.GetVisibleRect().Size)
		{
			StencilViewport.SetSize((Vector2I)root_vp.GetVisibleRect().Size);
			GD.Print("Update Stencil Viewport Size");
		}

		if (StencilViewport.GetScaling3DScale() != root_vp.GetScaling3DScale())
		{
			StencilViewport.SetScaling3DScale(root_vp.GetScaling3DScale());
			GD.Print("Update Stencil Viewport 3D Scaling");
		}

		// With no current camera, the stencil camera keeps its last pose.
		if (root_camera != null)
		{
			StencilCamera.Fov = root_camera.Fov;
			StencilCamera.GlobalTransform = root_camera.GlobalTransform;
		}
	}
}
