/*
 * Once the flag pole is used, this turns its light grey, stops the reward sparkles and throws
 * chests and food from the spawn transform one after another. OnStart has to run first, because it
 * gives the light its own material copy and subscribes the interaction handler. The same handler
 * reports a split while LiveSplit is connected, and ends the run in speedrun mode or in a custom
 * game limited to one biome. Only the network authority spawns items, but every peer plays the
 * throw particles and sound.
 */
namespace  Pratfall;

using Godot;
using System;
using Pratfall;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class FlagPoleItemSpawnComponent : Node3D, IComponent
{
	
	[Export]
	
	public InteractableComponent InteractableComponent;
	[Export]
	
	public Node3D SpawnTransform;
	[Export]
	
	public MeshInstance3D LightMesh;
	[Export]
	public Color DisabledLightColor = Colors.Gray;
	
	[Export]
	public float ThrowPower = 5.0f;
	[Export]
	public float ThrowDelay = 1.0f;
	[Export]
	
	public AudioClip ThrowClip;
	[Export]
	
	public GpuParticles3D ThrowParticles;
	[Export]
	
	public Vector3 Spin  = new Vector3(5.0f,5.0f,5.0f);
	[Export]
	
	public Vector3 RandomSpin   = new Vector3(3.0f,3.0f,3.0f);
	[Export]
	
	public GpuParticles3D RewardSparkleParticles;
	
	[Export]
	public PackedScene ChestScene;
	
	[Export]
	public PackedScene FoodScene;

	public void OnStart()
	{
		// The pole gets its own copy of the material, so changing its emission later greys only
		// this light and not other meshes sharing it.
		LightMesh.SetSurfaceOverrideMaterial(0, (LightMesh.GetActiveMaterial(0) as StandardMaterial3D).Duplicate() as StandardMaterial3D);
		InteractableComponent.OnInteraction += (InteractionComponent component, InteractableComponent interactableComponent) =>
		{
			(LightMesh.GetActiveMaterial(0) as StandardMaterial3D).Emission = DisabledLightColor;
			// Switching off interaction makes the reward one-shot.
			InteractableComponent.IsInteractable = false;
			RewardSparkleParticles.Emitting = false;
			SpawnItems();
			if (LiveSplitManager.Instance.IsConnectedAndEnabled) {
				var flagPole = this.GetEntity<Node3D>();
				// The depth lookup uses the pole's rounded position moved up three units, and the
				// biome's name becomes the split label.
				var depthIndex = ProceduralCaveComponent.Instance.GetIndexForDepthPosition(flagPole.GlobalPosition.RoundToVector3I() + Vector3I.Up * 3);
				var biomeMapping = ProceduralCaveComponent.Instance.GetBiomeMappingForDepthIndex(depthIndex);
				LiveSplitManager.Instance.Split(biomeMapping.Biome.Name);
			}

			GameModeBaseConfig gameModeBaseConfig = GameModeManager.Instance.GetCurrentMode();
			if (gameModeBaseConfig.IsValid()) 
			{
				if (gameModeBaseConfig.ModeType == GameModeType.Speedrun) 
				{
					GameModeManager.Instance.OnGameModeEnd(true);
					WorldEntity.Instance.GameOverOnAllPlayersDeadComponent.TriggerGameOverFromOutside(true);
				}

				if (gameModeBaseConfig.ModeType == GameModeType.Custom)
				{
					var isSingleBiome = CustomGameManager.GetGameSettings(CustomGameSettings.SingleBiome, CustomGameSettingsSingleBiome.AllBiomes);
					if (isSingleBiome != CustomGameSettingsSingleBiome.AllBiomes)
					{
						GameModeManager.Instance.OnGameModeEnd(true);
						WorldEntity.Instance.GameOverOnAllPlayersDeadComponent.TriggerGameOverFromOutside(true);
					}
				}
			}
		};
	}

	private void SpawnItems()
	{
		// There are always two chests and one food, plus one more food per extra player, so three
		// players get five items.
		var listToSpawn = new System.Collections.Generic.List<PackedScene>();
		listToSpawn.Add(ChestScene);
		listToSpawn.Add(FoodScene);
		listToSpawn.Add(ChestScene);

		for(var i = 1; i < PlayerManager.Instance.GetAllPlayer().Count; i++)
		{
			listToSpawn.Add(FoodScene);
		}

		for (int index = 0; index < listToSpawn.Count; index++)
		{
			var scene = listToSpawn[index];
			// Copying the index here lets each closure keep its own value.
			var treasureIndex = index;
			// Each item waits ThrowDelay times its index, so with the default of 1.0 the throws
			// fire at 0, 1, 2 seconds and so on.
			var job =  WaitJob.Create(j =>
			{
				if(ThrowParticles.IsValid())
				{
					ThrowParticles.Restart();
				}
				if (!SpawnTransform.IsValid())
				{
					return;
				}

				if (ThrowClip.IsValid())
				{
					ThrowClip.Play(SpawnTransform.GlobalPosition);
				}

				// Everything above runs on every peer, while the spawn below runs only on the
				// authority, so each item is created once.
				if (!Entity.IsEntityValid() || !Entity.NetworkComponent.HasAuthority())
				{
					return;
				}

				var networkedFood = Network.ComponentManager.SpawnNetworkPrefab(scene).RootNode as RigidBody3D;
				var networkEntity = networkedFood as IEntity;
				networkedFood.GlobalPosition = SpawnTransform.GlobalPosition;
				networkedFood.GlobalRotation = SpawnTransform.GlobalRotation;
				networkedFood.LookAtSafe(networkedFood.GlobalPosition - networkedFood.GlobalBasis.Z);
				networkedFood.LinearVelocity = networkedFood.GlobalBasis.Z * ThrowPower;
				Vector3 spin = Vector3.Zero;
				// Each axis adds jitter within plus or minus RandomSpin to Spin with a random
				// sign, so the defaults give between 2 and 8 either way.
				spin.X = (float)GD.RandRange(-RandomSpin.X,RandomSpin.X) + (GD.RandRange(0,100) < 50 ? -1 : 1)* Spin.X;
				spin.Y = (float)GD.RandRange(-RandomSpin.Y,RandomSpin.Y) + (GD.RandRange(0,100) < 50 ? -1 : 1)* Spin.Y;
				spin.Z = (float)GD.RandRange(-RandomSpin.Z,RandomSpin.Z) + (GD.RandRange(0,100) < 50 ? -1 : 1)* Spin.Z;
				networkedFood.AngularVelocity = spin;

				if (networkEntity.InteractableTreasureChestComponent.IsValid())
				{
					networkEntity.InteractableTreasureChestComponent.MakeInteractableImmediately.Value = true;
					// The chests sit at indices 0 and 2, so they get different seed offsets.
					networkEntity.InteractableTreasureChestComponent.SeedOffset.Value = treasureIndex;
				}
			}, ThrowDelay * index);
		}
		
	}
}
