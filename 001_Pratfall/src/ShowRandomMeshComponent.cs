/*
 * At start, shows one randomly chosen mesh from the exported list and hides all the others.
 */
using Godot;
using System.Diagnostics.CodeAnalysis;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class ShowRandomMeshComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public MeshInstance3D[] Meshes;

	public void OnStart()
	{
		// RandRange includes both ends, so Length - 1 is the last valid index.
		var randomIndex = GD.RandRange(0, Meshes.Length - 1);

		for (int i = 0; i < Meshes.Length; i++)
		{
			Meshes[i].Visible = randomIndex == i;
		}
	}
	#region Generated Content
	public override void _Notification(int what) => ProcessNotification(what);
	#endregion
}
