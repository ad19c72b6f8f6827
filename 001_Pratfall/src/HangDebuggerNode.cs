/*
 * Writes a marker through WorldEntity.LogOperation on every physics tick and every rendered frame,
 * labelled START or END according to IsStart.
 */
using Godot;
using Godot.Bridge;
using System.Runtime.CompilerServices;

#nullable disable

[GlobalClass, Icon( "res://addons/tdd_shared_code/editor/icons/entity.svg" )]
public partial class HangDebuggerNode : Node3D, IEntity, ILifecycleHandler
{
	/// <summary>
	/// Selects the label that both callbacks log; when false, the END marker is written.
	/// </summary>
	public bool IsStart = false;

	public override void _PhysicsProcess( double delta )
	{
		base._PhysicsProcess( delta );

		if ( IsStart )
		{
			WorldEntity.LogOperation( "[PHYS FRAME] START" );
		}
		else
		{
			WorldEntity.LogOperation( "[PHYS FRAME] END" );
		}
	}

	public override void _Process( double delta )
	{
		base._Process( delta );

		if ( IsStart )
		{
			WorldEntity.LogOperation( "[FRAME] START" );
		}
		else
		{
			WorldEntity.LogOperation( "[FRAME] END" );
		}
	}
}
