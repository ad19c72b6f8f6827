/*
 * Manages one player's cosmetics: hat and pickaxe scenes, swappable face and shirt meshes, and the
 * nose, shirt, pants and shoe color indices synced over the network. OnReady registers four byte
 * network values, and any change to them re-runs UpdateColors. OnStart maps slots to mesh
 * instances, duplicates materials so per-player edits stay local, and records default meshes. On
 * the authority it then applies the savegame's equipped configs and broadcasts them. Remote equip
 * events arrive through OnNetworkEventReceived and go into ApplyCosmeticConfig, the one path that
 * swaps meshes, textures and the savegame list.
 */
using Godot;
using System;
using System.Collections.Generic;
using System.Linq;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerCosmeticsComponent : Node3D, IComponent, ILifecycleHandler
{
	[Export] public Node3D HatSlot;
	[Export] public Node3D PickaxeSlot;
	[Export] public MeshInstance3D MeshSlotEars;
	[Export] public MeshInstance3D MeshSlotEyebrows;
	[Export] public MeshInstance3D MeshSlotEyes;
	[Export] public MeshInstance3D MeshSlotEyelids;
	[Export] public MeshInstance3D MeshSlotTeeth;
	[Export] public MeshInstance3D MeshSlotNose;
	[Export] public MeshInstance3D MeshSlotShirt;
	/// <summary>
	/// Meshes whose surface 0 material, overlay and overlay next pass are duplicated per player in
	/// SetupMeshMaterials; SetOutlineEnabled then edits the duplicated next pass.
	/// </summary>
	[Export] public MeshInstance3D[] MeshesToInstantiate;
	/// <summary>
	/// Each colored-mesh array is recolored in UpdateColors, but only where surface 0 resolves to a
	/// StandardMaterial3D.
	/// </summary>
	[Export] public MeshInstance3D[] SkinColoredMeshes;
	[Export] public MeshInstance3D[] PantsColoredMeshes;
	[Export] public MeshInstance3D[] ShoeColoredMeshes;
	[Export] public MeshInstance3D[] SkinColoredMeshesEmission;
	[Export] public GpuParticles3D SkinColoredParticles;
	[Export] public MeshInstance3D[] NoseColoredMeshes;

	/// <summary>
	/// Set as the overlay on every MeshInstance3D under an instantiated hat or pickaxe.
	/// </summary>
	[Export] public Material SiluetteMaterial;
	[Export] public Material SiluetteOutlineMaterial;
	
	[Export] public Texture2D DefaultShirtEmissionTexture;
	/// <summary>
	/// Shirt normal map fallback used when a shirt config supplies no valid normal texture.
	/// </summary>
	[Export] public Texture2D DefaultShirtNormalTexture;

	[Export] public Skeleton3D Skeleton;
	[Export] public Node3D[] Bones;

	/// <summary>
	/// Static, so it is shared by every instance: each authoritative instance subscribes, and every
	/// instance raises it from OnStart.
	/// </summary>
	public static Action OnPlayerCosmeticsRegistered;

	/// <summary>
	/// Current hat and pickaxe scene roots, queued for freeing when replaced.
	/// </summary>
	private Node3D _hatInstance;
	private Node3D _pickaxeInstance;
	
	/// <summary>
	/// Slot-to-mesh map filled in OnStart; Hat and Pickaxe are not in it because they are
	/// instantiated as scenes.
	/// </summary>
	private Dictionary<CosmeticSlotType, MeshInstance3D> _meshInstances = new();
	/// <summary>
	/// Default mesh and material copy per slot, captured in SetupDefaultMeshes so
	/// ApplyCosmeticConfig can restore them.
	/// </summary>
	private Dictionary<CosmeticSlotType, Mesh> _defaultMeshInstances = new();
	private Dictionary<CosmeticSlotType, Material> _defaultMaterials = new();

	/// <summary>
	/// Shader parameter names cached once as StringName so they are not rebuilt on each
	/// SetShaderParameter call.
	/// </summary>
	static readonly StringName TexPictureName = new ("tex_picture");
	static readonly StringName TexAlbedoName = new ("tex_albedo");
	static readonly StringName TexMaskName = new ("tex_mask");
	static readonly StringName TexNormalName = new ("tex_normal");
	static readonly StringName HasNormalName = new ("has_normal");
	
	/// <summary>
	/// Color indices into the GameController color configs; only the authority writes them, from
	/// the savegame.
	/// </summary>
	private NetworkVarByte _noseColor = new NetworkVarByte();
	private NetworkVarByte _shirtColor = new NetworkVarByte();
	private NetworkVarByte _pantsColor = new NetworkVarByte();
	private NetworkVarByte _shoeColor = new NetworkVarByte();

	public void OnReady()
	{
		// Registered as reliable so a color change is never dropped for remote copies of this
		// player.
		Entity.NetworkComponent.RegisterVar(_noseColor, NetworkMessageSendOption.Reliable);
		Entity.NetworkComponent.RegisterVar(_shirtColor, NetworkMessageSendOption.Reliable);
		Entity.NetworkComponent.RegisterVar(_pantsColor, NetworkMessageSendOption.Reliable);
		Entity.NetworkComponent.RegisterVar(_shoeColor, NetworkMessageSendOption.Reliable);
		
		// subscribe in all cases to local value sync
		_noseColor.OnValueChanged += _ => UpdateColors();
		_shirtColor.OnValueChanged += _ => UpdateColors();
		_pantsColor.OnValueChanged += _ => UpdateColors();
		_shoeColor.OnValueChanged += _ => UpdateColors();
	}

	/// <summary>
	/// Requires each overlay's next pass to be a StandardMaterial3D; the silhouette outline is
	/// chained after it or removed. Because SetupMeshMaterials duplicated that pass, only this
	/// player's outline changes.
	/// </summary>
	public void SetOutlineEnabled(bool enabled)
	{
		foreach (var mesh in MeshesToInstantiate)
		{
			if (mesh.MaterialOverlay is StandardMaterial3D baseMaterial)
			{
				var outlinePassMaterial = baseMaterial.NextPass as StandardMaterial3D;
				if (enabled)
				{
					outlinePassMaterial.NextPass = SiluetteOutlineMaterial;
				}
				else
				{
					outlinePassMaterial.NextPass = null;
				}
			}
		}
	}

	public void OnStart()
	{
		// Dictionary.Add throws on a duplicate key, so this setup can run only once per instance.
		_meshInstances.Add(CosmeticSlotType.Shirt, MeshSlotShirt);
		_meshInstances.Add(CosmeticSlotType.Ears, MeshSlotEars);
		_meshInstances.Add(CosmeticSlotType.Eyes, MeshSlotEyes);
		_meshInstances.Add(CosmeticSlotType.Eyebrows, MeshSlotEyebrows);
		_meshInstances.Add(CosmeticSlotType.Eyelids, MeshSlotEyelids);
		_meshInstances.Add(CosmeticSlotType.Teeth, MeshSlotTeeth);
		_meshInstances.Add(CosmeticSlotType.Nose, MeshSlotNose);

		// Runs before SetupDefaultMeshes, so the default material copies are taken from this
		// player's already-unique materials.
		SetupMeshMaterials(MeshesToInstantiate);
		SetupDefaultMeshes();

		Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;

		// Raised before this instance subscribes at 121, so other authoritative players
		// rebroadcast their equipment for the newcomer and this one does not resend to itself.
		OnPlayerCosmeticsRegistered?.Invoke();

		if (Entity.NetworkComponent.HasAuthority())
		{
			// Runs first so locked items are swapped for defaults before the savegame list is
			// applied.
			CheckCosmeticsForUnlocked();

			// The list is not changed while iterating: every id here is already contained, so
			// ApplyCosmeticConfig skips its savegame edit.
			foreach (var configPersistentId in SavegameManager.CurrentSavegame.EquippedCosmeticConfigs)
			{
				ApplyCosmeticConfig(PersistentIds.GetPersistentId<CosmeticConfig>(configPersistentId));
			}
			
			// update other clients with equipment of the savegame
			WaitJob.Create(_ =>
			{
				UpdateOtherClientsWithOwnSavegame();
			}, 1f);
			
			OnPlayerCosmeticsRegistered += UpdateOtherClientsWithOwnSavegame;
		}
		
		// The authority writes its savegame indices first, so the UpdateColors below renders them;
		// other clients render the synced values.
		ApplyLocalColorsToNetwork();
		UpdateColors();
	}

	public void OnDestroy()
	{
		Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
		OnPlayerCosmeticsRegistered -= UpdateOtherClientsWithOwnSavegame;
	}

	/// <summary>
	/// Replaces every equipped but locally locked config with its slot's default. The list is
	/// copied because ClearSaveGameOfEquippedCosmeticType removes entries. Example: with exceptType
	/// Hat, a locked hat stays equipped while a locked shirt is cleared and replaced.
	/// </summary>
	public void CheckCosmeticsForUnlocked(CosmeticSlotType exceptType = CosmeticSlotType.None)
	{
		var equippedConfigs = new List<string>(SavegameManager.CurrentSavegame.EquippedCosmeticConfigs);
		foreach (var configPersitendId in equippedConfigs)
		{
			var config = PersistentIds.GetPersistentId<CosmeticConfig>(configPersitendId);
			if (config.IsValid() && !config.IsLocallyUnlocked())
			{
				// equipped config is not unlocked and needs to get changed
				if (exceptType == CosmeticSlotType.None || config.SlotType != exceptType)
				{
					ClearSaveGameOfEquippedCosmeticType(config.SlotType);
					// If the slot has no default, the slot is simply left unequipped in the
					// savegame.
					var defaultConfig = GetDefaultCosmeticConfig(config.SlotType);
					if (defaultConfig != null)
					{
						ApplyCosmeticConfig(defaultConfig);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the first default config found for the slot in registry order, or null when there is
	/// none.
	/// </summary>
	public CosmeticConfig GetDefaultCosmeticConfig(CosmeticSlotType slotType)
	{
		foreach (IPersistentId configRef in PersistentIds.GetAllPersistendIds())
		{
			if (configRef is CosmeticConfig cosmeticConfig && cosmeticConfig.IsDefault && cosmeticConfig.SlotType == slotType)
			{
				return cosmeticConfig;
			}
		}

		return null;
	}

	private void UpdateOtherClientsWithOwnSavegame()
	{
		if (Entity.NetworkComponent.HasAuthority())
		{
			// for performance reason and because its mostly just used to show local changes
			// the unequip is not send to other clients because generally the item is always replaced by another item
			foreach (var configPersistentId in SavegameManager.CurrentSavegame.EquippedCosmeticConfigs)
			{
				// Sends one reliable equip event per equipped id; each receiver applies it through
				// OnNetworkEventReceived.
				Entity.NetworkComponent.SendEvent(Constants.EventIdEquipCosmetic, new NetworkEvent<string>(configPersistentId), NetworkMessageSendOption.Reliable);
			}
		}
	}

	public void ApplyLocalColorsToNetwork()
	{
		// only the authority(local client) should overwrite the synced core
		if (Entity.NetworkComponent.HasAuthority())
		{
			// The savegame indices are cast to byte to fit the synced values.
			_noseColor.Value = (byte)SavegameManager.CurrentSavegame.NoseColorIndex;
			_shirtColor.Value = (byte)SavegameManager.CurrentSavegame.ShirtColorIndex;
			_pantsColor.Value = (byte)SavegameManager.CurrentSavegame.PantsColorIndex;
			_shoeColor.Value = (byte)SavegameManager.CurrentSavegame.ShoeColorIndex;
		}
	}

	/// <summary>
	/// Duplicate(false) is shallow, so textures are shared but property edits on the copy do not
	/// reach other players using the same mesh. The overlay branch expects the overlay to have a
	/// next pass.
	/// </summary>
	private void SetupMeshMaterials(MeshInstance3D[] meshes)
	{
		foreach (var mesh in meshes)
		{
			if (mesh.IsValid())
			{
				// Duplicate the materials so that they are unique object that can be changed without overwriting the other instances of this class
				Material meshMaterial = mesh.GetActiveMaterial(0);
				mesh.SetSurfaceOverrideMaterial(0, meshMaterial.Duplicate(false) as StandardMaterial3D);

				if (mesh.MaterialOverlay is StandardMaterial3D meshMaterialOverlay)
				{
					mesh.MaterialOverlay = meshMaterialOverlay.Duplicate(false) as StandardMaterial3D;
					mesh.MaterialOverlay.NextPass = meshMaterialOverlay.NextPass.Duplicate(false) as StandardMaterial3D;
				}
			}
		}
	}

	/// <summary>
	/// For each default config that has a mesh, records the slot's current mesh and a material copy
	/// for later resets. Add throws if two defaults share a slot. Hat and Pickaxe defaults are
	/// instantiated directly.
	/// </summary>
	private void SetupDefaultMeshes()
	{
		foreach(IPersistentId config in PersistentIds.GetAllPersistendIds())
		{
			if (config is CosmeticConfig cosmetic && cosmetic.IsDefault && cosmetic.HasMesh)
			{
				if (_meshInstances.TryGetValue(cosmetic.SlotType, out var meshInstance))
				{
					// store the default mesh instances to reset to later on
					_defaultMeshInstances.Add(cosmetic.SlotType, meshInstance.Mesh);
					_defaultMaterials.Add(cosmetic.SlotType, meshInstance.GetActiveMaterial(0).Duplicate(false) as Material);
				}

				if (cosmetic.SlotType == CosmeticSlotType.Hat)
				{
					SetHat(cosmetic);
				}

				if (cosmetic.SlotType == CosmeticSlotType.Pickaxe)
				{
					SetPickaxe(cosmetic);
				}
			}
		}

		// duplicate the shirt mesh material in this meshInstance because the shader has custom parameters for the color shifting
		var shirtMaterial = MeshSlotShirt.GetActiveMaterial(0);
		// The shirt shader gets its own copy so the color parameter set in UpdateColors affects
		// only this player.
		MeshSlotShirt.SetSurfaceOverrideMaterial(0, shirtMaterial.Duplicate(false) as ShaderMaterial);

		// The particle draw mesh and its material are both duplicated, because the material lives
		// on the shared mesh resource.
		SkinColoredParticles.DrawPass1 = SkinColoredParticles.DrawPass1.Duplicate(false) as Mesh;
		SkinColoredParticles.DrawPass1.SurfaceSetMaterial(0, SkinColoredParticles.DrawPass1.SurfaceGetMaterial(0).Duplicate(false) as StandardMaterial3D);
	}

	private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
	{
		if (eventId == Constants.EventIdEquipCosmetic)
		{
			var data = eventData.GetEvent<NetworkEvent<string>>();
			// Goes through ApplyCosmeticConfig, which only resends and edits the savegame where
			// this copy has authority.
			ApplyCosmeticConfig(PersistentIds.GetPersistentId<CosmeticConfig>(data.Value));
		}
	}

	/// <summary>
	/// QueueFree defers deletion, so the old hat can still exist for the rest of the frame next to
	/// the new one. A config without a scene leaves the slot empty.
	/// </summary>
	private void SetHat(CosmeticConfig config)
	{
		if (_hatInstance.IsValid())
		{
			_hatInstance.QueueFree();
		}

		// there are hats that are not meshes like the ears / eye / ... etc
		if (config.MeshScene.IsValid())
		{
			_hatInstance = config.MeshScene.Instantiate() as Node3D;
			HatSlot.AddChild(_hatInstance);

			// apply Silhouette shader to all children
			_hatInstance.IterateChildrenRecursively<MeshInstance3D>(
				node => true,
				node => node.MaterialOverlay = SiluetteMaterial);
		}

		// hide hair if the hat has no other meshes
		GetEntity<Player>().UpdateHatVisibility();
	}

	private void SetPickaxe(CosmeticConfig config)
	{
		if (_pickaxeInstance.IsValid())
		{
			_pickaxeInstance.QueueFree();
		}

		if (config.MeshScene.IsValid())
		{
			_pickaxeInstance = config.MeshScene.Instantiate() as Node3D;
			PickaxeSlot.AddChild(_pickaxeInstance);

			// apply Silhouette shader to all children
			_pickaxeInstance.IterateChildrenRecursively<MeshInstance3D>(
				node => true,
				node => node.MaterialOverlay = SiluetteMaterial);
		}
	}

	/// <summary>
	/// An invalid config does nothing. On the authority the event is sent and the savegame updated
	/// before the visuals change. Example: equipping hat B while hat A is listed clears A, then
	/// adds B; re-applying B skips the savegame edit.
	/// </summary>
	public void ApplyCosmeticConfig(CosmeticConfig config)
	{
		if (!config.IsValid())
		{
			return;
		}
		
		// the server or the local auth client copies the new config mesh instance materials to the clients
		if (Entity.NetworkComponent.HasAuthority())
		{
			Entity.NetworkComponent.SendEvent(Constants.EventIdEquipCosmetic, new NetworkEvent<string>(config.PersistentId), NetworkMessageSendOption.Reliable);

			if (!SavegameManager.CurrentSavegame.EquippedCosmeticConfigs.Contains(config.PersistentId))
			{
				ClearSaveGameOfEquippedCosmeticType(config.SlotType);
				SavegameManager.CurrentSavegame.EquippedCosmeticConfigs.Add(config.PersistentId);
			}
		}
		
		// Hat and pickaxe return early and skip the UpdateColors call at the end.
		if (config.SlotType == CosmeticSlotType.Hat)
		{
			SetHat(config);
			return;
		}
		if (config.SlotType == CosmeticSlotType.Pickaxe)
		{
			SetPickaxe(config);
			return;
		}

		// An unmapped slot leaves mesh null, so the block is skipped and only colors refresh.
		_meshInstances.TryGetValue(config.SlotType, out MeshInstance3D mesh);

		if (mesh.IsValid())
		{
			if (config.HasMesh)
			{
				if (config.MeshScene.IsValid())
				{
					// The scene is instantiated only to read the first MeshInstance3D's mesh and
					// material; the instance is not added to the tree.
					var meshInstance3D = config.MeshScene.Instantiate().GetChildOfTypeRecursive<MeshInstance3D>();
					mesh.Mesh = meshInstance3D.Mesh;
					var meshMaterial = meshInstance3D.GetActiveMaterial(0);

					mesh.SetSurfaceOverrideMaterial(0, meshMaterial.Duplicate(false) as Material);
				}
				else if (config.IsDefault)
				{
					// The indexer throws if SetupDefaultMeshes recorded no default for this slot.
					mesh.Mesh = _defaultMeshInstances[config.SlotType];
					mesh.SetSurfaceOverrideMaterial(0, _defaultMaterials[config.SlotType]);
				}
				else
				{
					// A non-default config with a mesh flag but no scene clears the slot's mesh.
					mesh.Mesh = null;
				}
			}

			// only the shirt has a shadered texture so we need to pass extra parameters
			if (config.SlotType == CosmeticSlotType.Shirt)
			{
				// The shirt material must be a ShaderMaterial; textures go to shader parameters
				// from the GetTextures callback.
				var mat = mesh.GetActiveMaterial(0);
				if (mat is ShaderMaterial shaderMat)
				{
					config.GetTextures(Entity, (texture, mask, emission, normal) =>
					{
						shaderMat.SetShaderParameter(TexPictureName, texture);
						shaderMat.SetShaderParameter(TexMaskName, mask);

						// if the config shirt has no normal texture the fallback should be used
						// the color is still overwritten by the config
						shaderMat.SetShaderParameter(HasNormalName, normal.IsValid() || DefaultShirtNormalTexture.IsValid());
						// The fallback normal is used only when the config's normal texture is not
						// valid.
						shaderMat.SetShaderParameter(TexNormalName, normal.IsValid() ? normal : DefaultShirtNormalTexture);
					});
				}
			}
			else
			{
				// An invalid texture keeps the previous one. Otherwise a StandardMaterial3D gets
				// it as albedo, and a ShaderMaterial gets it as tex_albedo.
				config.GetTextures(Entity, (texture, mask, emission, normal) =>
				{
					if (texture.IsValid())
					{
						// Set the texture of the config
						var stdMat = mesh.GetActiveMaterial(0) as StandardMaterial3D;
						if (stdMat != null)
						{
							stdMat.AlbedoTexture = texture;
						}
						else
						{
							var shaderMat = mesh.GetActiveMaterial(0) as ShaderMaterial;
							if (shaderMat != null)
							{
								shaderMat.SetShaderParameter(TexAlbedoName, texture);
							}
						}
					}
				});
			}
		}

		// Recolors after each swap because a new material copy starts with its own colors.
		UpdateColors();
	}

	/// <summary>
	/// Runs on every client. Skin comes from the Player's color, and the other colors are looked up
	/// by synced index in the GameController configs.
	/// </summary>
	public void UpdateColors()
	{
		var playerColor = GetEntity<Player>().GetColor();
		var noseColor = GameController.Instance.NoseColorsConfig.GetColor(_noseColor.Value);
		var shirtColor = GameController.Instance.ShirtColorsConfig.GetColor(_shirtColor.Value);
		var pantsColor = GameController.Instance.PantsColorsConfig.GetColor(_pantsColor.Value);
		var shoeColor = GameController.Instance.ShoeColorsConfig.GetColor(_shoeColor.Value);
		
		ApplyColorToMeshes(playerColor, SkinColoredMeshes);
		ApplyColorToMeshes(noseColor, NoseColoredMeshes);
		ApplyColorToMeshes(pantsColor, PantsColoredMeshes);
		ApplyColorToMeshes(shoeColor, ShoeColoredMeshes);
		ApplyColorToMeshesEmission(playerColor, SkinColoredMeshesEmission);

		if (SkinColoredParticles.IsValid())
		{
			// Only a StandardMaterial3D particle material gets the skin color; other material
			// types are left unchanged.
			if (SkinColoredParticles.DrawPass1.SurfaceGetMaterial(0) is StandardMaterial3D skinColoredParticleMaterial)
			{
				skinColoredParticleMaterial.AlbedoColor = playerColor;
			}
		}

		// The shirt color reaches the shader through Constants.ColorKey rather than albedo.
		if (MeshSlotShirt.GetActiveMaterial(0) is ShaderMaterial shirtMat)
		{
			shirtMat.SetShaderParameter(Constants.ColorKey, shirtColor);
		}
	}

	/// <summary>
	/// Skips invalid meshes and any whose surface 0 material is not a StandardMaterial3D.
	/// </summary>
	private void ApplyColorToMeshes(Color color, MeshInstance3D[] meshes)
	{
		foreach (var mesh in meshes)
		{
			if (mesh.IsValid() && mesh.GetActiveMaterial(0) is StandardMaterial3D skinColoredMaterial)
			{
				skinColoredMaterial.AlbedoColor = color;
			}
		}
	}

	private void ApplyColorToMeshesEmission(Color color, MeshInstance3D[] meshes)
	{
		foreach (var mesh in meshes)
		{
			if (mesh.IsValid() && mesh.GetActiveMaterial(0) is StandardMaterial3D skinColoredMeshMaterial)
			{
				// Emission is switched on here, so these meshes glow in the skin color even if
				// their material had it off.
				skinColoredMeshMaterial.EmissionEnabled = true;
				skinColoredMeshMaterial.Emission = color;
			}
		}
	}

	/// <summary>
	/// RemoveAt(i--) moves the index back so the shifted element is checked. Example: [hatA, shirt,
	/// hatB] cleared for Hat removes hatA at i=0, rechecks shirt at i=0, then removes hatB. Ids
	/// that resolve to null are kept.
	/// </summary>
	public void ClearSaveGameOfEquippedCosmeticType(CosmeticSlotType slotType)
	{
		for (int i = 0; i < SavegameManager.CurrentSavegame.EquippedCosmeticConfigs.Count; i++)
		{
			var configId = SavegameManager.CurrentSavegame.EquippedCosmeticConfigs[i];
			var config = PersistentIds.GetPersistentId<CosmeticConfig>(configId);
			if (config != null && config.SlotType == slotType)
			{
				SavegameManager.CurrentSavegame.EquippedCosmeticConfigs.RemoveAt(i--);
			}
		}
	}

	#region CommonFunctions

	// Required properties
	private IEntity __internalEntity;

	/// <summary>
	/// The entity is resolved through EcsHelper and kept in __internalEntity.
	/// </summary>
	public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

	public ComponentType GetComponentType() => ComponentType.PlayerCosmeticsComponent;

	public void RegisterComponent()
	{
		EcsHelper.RegisterComponent(this);
	}

	/// <summary>
	/// None tells the lifecycle system this component needs no per-frame update.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

	/// <summary>
	/// Every Godot notification is forwarded to LifecycleHelper along with this component.
	/// </summary>
	public override void _Notification(int what)
	{
		ProcessNotification(what);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what)
	{
		LifecycleHelper.ProcessNotification(this, this, what);
	}
	#endregion
}
