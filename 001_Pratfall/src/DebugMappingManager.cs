/*
 * Holds editor-assigned debug assets on a node that serves as an entity with a component
 * dictionary, and publishes itself through a static Instance when it enters the tree.
 */
using System.Collections.Generic;
using Godot;

[GlobalClass][Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class DebugMappingManager : Node, IEntity, ILifecycleHandler
{
	public static DebugMappingManager Instance;

	[Export] public AudioStream SampleSound;

	[Export] public PackedScene FreeFlyCameraPrefab;

	[Export] public PackedScene[] DebugItems;
	[Export] public RandomWeightedDropPool[] DropPools;
	[Export] public RandomWeightedDropPool FoodDropPool;

	[Export] public PackedScene SceneGrenade;
	[Export] public PackedScene SceneDiggingMine;
	[Export] public PackedScene ScenePackage;
	[Export] public PackedScene ScenePackageRare;

	[Export] public PackedScene SceneBatKick;
	[Export] public PackedScene SceneBatExplode;
	[Export] public PackedScene SceneBatEat;

	/// <summary>
	/// Sixteen ascending scales from 0.5 to 2.0 in steps of 0.1, so index 5 holds 1.0.
	/// </summary>
	float[] _uiScales = {
		0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.9f, 2.0f
	};
	
	public Dictionary<int, IComponent> Components { get; } =
		new(IEntity.DefaultComponentsDictCapacity);

	public override void _EnterTree() 
	{
		base._EnterTree();
		// This is assigned on every tree entry, so the most recent instance to enter wins.
		Instance = this;
	}

}
