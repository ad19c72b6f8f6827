using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Godot;
using Godot.Collections;

#if TOOLS
using Godot.Bridge;

#endif

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class ProceduralCaveComponent : Node3D, IComponent, ILifecycleHandler
{
    public static ProceduralCaveComponent Instance;

    [Export] public int ChunkSize = 10;
    [Export] public int StartCaveRadius = 5;
    [Export] public bool SpawnStartCave = true;
    [Export] public double FinalizeSceneLoadTimeout = 10.0;

    [Export] public MaterialConfig[] Materials;
    [Export] public MaterialConfig MaterialStone;
    [Export] public MaterialConfig MaterialRockHard;

    [Export] public BiomeGenerationConfig HubBiomeGenerationConfig;
    [Export] public BiomeGenerationConfig[] BiomeGenerationConfigs;
    [Export] public BiomeConfig[] DefaultInfiniteBiomeConfigs;
    [Export] public BiomeConfig DefaultBiome;

    [Export] public Godot.Material Material;

    public VoxelField3D VoxelField;

    private bool _hasSpawnedStartCave;
    private bool _updateMaterialEverySecond;
    private float _materialUpdateTime;
    private JobHandle _finalizeSceneLoadJob;

    private BiomeDepthMapping _defaultDepthMappingLow = new();
    private BiomeDepthMapping _defaultDepthMappingHigh = new();

    private readonly HashSet<ulong> _objectsMarkedAsDead = [];
    private readonly HashSet<ulong> _objectsAlive = [];
    private static int _debugForceNextSeed = -1;

    private readonly NetworkVarInt _worldSeed = new(0);
    public int WorldSeed => _worldSeed.Value;

    static readonly StringName AlbedoParamName = new("x_albedo");
    static readonly StringName AlbedoWallParamName = new("x_albedo_wall");
    static readonly StringName EmissionMapParamName = new("x_emission");
    static readonly StringName NormalMapParamName = new("x_normal_map");
    static readonly StringName RoughnessParamName = new("x_roughness");
    static readonly StringName MetaParamName = new("meta");

    public bool RecordProceduralSpawns;
    public ConcurrentDictionary<PackedScene, List<int>> RecordedSpawns = new();

    private BiomeGenerationConfig _currentBiomeGenerationConfig;
    private bool _didCalculateBottomDepth;
    private float _bottomDepth;
    private BiomeConfig _defaultBiomeConfig;
    private CustomGameSettingsBiomeLength _biomeLength;

    private VoxelChunk3DComponent CreateChunk(Godot.Material material, int size, Vector3 worldPosition, Vector3I chunkId)
    {
        var result = new VoxelChunk3DComponent(size, this, VoxelField, worldPosition)
        {
            ChunkID = chunkId,
            Material = material,
        };
        return result;
    }

    public void OnEnterTree()
    {
        Instance = this;
    }

    public void OnReady()
    {
        if (WorldEntity.Instance.IsHub)
        {
            _currentBiomeGenerationConfig = HubBiomeGenerationConfig;
        }
        else
        {
            var singleBiomeSetting = CustomGameManager.GetGameSettings(
                CustomGameSettings.SingleBiome,
                CustomGameSettingsSingleBiome.AllBiomes
            );

            if (
                CustomGameManager.IsActive()
                && (int)singleBiomeSetting >= 0
                && (int)singleBiomeSetting < BiomeGenerationConfigs.Length
            )
            {
                _currentBiomeGenerationConfig = BiomeGenerationConfigs[(int)singleBiomeSetting];
            }
            else
            {
                _currentBiomeGenerationConfig = GameModeManager.Instance.GetCurrentMode().GetBiomeGenerationConfig();
            }
        }

        Entity.NetworkComponent.RegisterVar(_worldSeed, NetworkMessageSendOption.Reliable);
        // ensure the seed is set
        _worldSeed.OnValueChanged += newValue => InitWorld();

        if (Entity.NetworkComponent.HasAuthority())
        {
            int seed = GameModeManager.Instance.GetCurrentMode().GetWorldSeed();
            if (GodotExtensions.IsValid(LateJoinManager.Instance) && LateJoinManager.Instance.IsLateSpawning)
            {
                seed = LateJoinManager.Instance.Seed;
            }

            _worldSeed.Value = seed;

            if (_debugForceNextSeed != -1)
            {
                _worldSeed.Value = _debugForceNextSeed;
                _debugForceNextSeed = -1;
            }
        }

        _defaultBiomeConfig = DefaultBiome;
        _biomeLength = CustomGameManager.GetGameSettings(CustomGameSettings.BiomeLength, CustomGameSettingsBiomeLength.Default);
        if (_biomeLength == CustomGameSettingsBiomeLength.Infinite)
        {
            var singleBiomeSetting = CustomGameManager.GetGameSettings(
                CustomGameSettings.SingleBiome,
                CustomGameSettingsSingleBiome.AllBiomes
            );

            _defaultBiomeConfig = DefaultInfiniteBiomeConfigs[(int)singleBiomeSetting];
        }

        _defaultDepthMappingLow.Depth = -100;
        _defaultDepthMappingLow.Biome = _defaultBiomeConfig;

        _defaultDepthMappingHigh.Depth = GetTotalDepth(
            _currentBiomeGenerationConfig.BiomeConfigDepths[^1]
        );
        _defaultDepthMappingHigh.Biome = _defaultBiomeConfig;

        _defaultDepthMappingLow.ModifiedDepth = _defaultDepthMappingLow.Depth;
        _defaultDepthMappingHigh.ModifiedDepth = _defaultDepthMappingHigh.Depth;

        UpdateProceduralMaterial();
    }

    public BiomeDepthMapping[] GetBiomeConfigDepths()
    {
        return _currentBiomeGenerationConfig.BiomeConfigDepths;
    }

    public float GetBottomDepth()
    {
        if (_didCalculateBottomDepth)
        {
            return _bottomDepth;
        }

        var depth = 600.0f;
        if (GodotExtensions.IsValid(_currentBiomeGenerationConfig))
        {
            depth = _currentBiomeGenerationConfig.BottomDepth;
        }

        var customGameLengthSetting = CustomGameManager.GetGameSettings(
            CustomGameSettings.BiomeLength,
            CustomGameSettingsBiomeLength.Default
        );
        if (customGameLengthSetting is CustomGameSettingsBiomeLength.Infinite)
        {
            depth = 1.0f;
        }
        else if (customGameLengthSetting is not CustomGameSettingsBiomeLength.Default && GodotExtensions.IsValid(_currentBiomeGenerationConfig))
        {
            depth = 0.0f;
            foreach (var biomeDepth in _currentBiomeGenerationConfig.BiomeConfigDepths)
            {
                if (biomeDepth.CountInTotalDepth)
                {
                    depth += biomeDepth.ModifiedDepth;
                }
            }

            depth += _currentBiomeGenerationConfig.DepthOffset;
        }

        _didCalculateBottomDepth = true;
        _bottomDepth = depth;

        return depth;
    }

    private float CalculateTotalGenerationDepth(float multiplier)
    {
        if (GodotExtensions.IsValid(_currentBiomeGenerationConfig))
        {
            var depth = 0.0f;
            foreach (var biomeDepth in _currentBiomeGenerationConfig.BiomeConfigDepths)
            {
                if (biomeDepth.ScaleWithCustomGame)
                {
                    depth += biomeDepth.Depth * multiplier;
                }
                else
                {
                    depth += biomeDepth.Depth;
                }
            }

            depth += _currentBiomeGenerationConfig.DepthOffset;

            return depth;
        }

        return 1.0f;
    }

    private int ConvertDepthWithCustomGame(int depth)
    {
        var customGameLengthSetting = CustomGameManager.GetGameSettings(
            CustomGameSettings.BiomeLength,
            CustomGameSettingsBiomeLength.Default
        );
        if (customGameLengthSetting is CustomGameSettingsBiomeLength.Infinite)
        {
            return depth;
        }

        if (customGameLengthSetting is CustomGameSettingsBiomeLength.VeryShort)
        {
            return (int)(depth * CustomGameManager.BiomeLengthMultiplierVeryShort);
        }

        if (customGameLengthSetting is CustomGameSettingsBiomeLength.Short)
        {
            return (int)(depth * CustomGameManager.BiomeLengthMultiplierShort);
        }

        if (customGameLengthSetting is CustomGameSettingsBiomeLength.Long)
        {
            return (int)(depth * CustomGameManager.BiomeLengthMultiplierLong);
        }

        if (customGameLengthSetting is CustomGameSettingsBiomeLength.VeryLong)
        {
            return (int)(depth * CustomGameManager.BiomeLengthMultiplierVeryLong);
        }

        return depth;
    }

    public void OnExitTree()
    {
        Job.Cancel(ref _finalizeSceneLoadJob);
    }

    private void InitWorld()
    {
        var thisNode = this.GetEntity<Node3D>();

        VoxelField = new VoxelField3D(ChunkSize);
        VoxelField.WorldOffset = thisNode.GlobalPosition;
        VoxelField.CreateChunk += (pos, id) => CreateChunk(Material, ChunkSize, pos, id);

        foreach (var currentMaterial in Materials)
        {
            if (currentMaterial.CanBeReplacedWithOtherMaterial is false)
            {
                VoxelField.MaterialsThatCannotBeReplaced.Add(currentMaterial.MaterialId);
            }
        }

        // Setup procedural generators and materials
        var currentDepth = 0;
        foreach (var biome in _currentBiomeGenerationConfig.BiomeConfigDepths)
        {
            var noiseGraph = biome.Biome.NoiseGraph;
            var noiseGraphMaster = noiseGraph.GetMasterNode();
            noiseGraphMaster.CacheNodesWithSeed(noiseGraph, WorldSeed);
            biome.Biome.CachedNode = noiseGraphMaster;

            var depth = biome.ScaleWithCustomGame ? ConvertDepthWithCustomGame(biome.Depth) : biome.Depth;
            biome.ModifiedDepth = depth;
            biome.MinWorldDepth = currentDepth;
            biome.MaxWorldDepth = currentDepth + depth - 1;
            currentDepth += depth;

            var seed = WorldSeed;
            foreach (var generator in biome.Biome.Generators)
            {
                var usedSeed = seed++;
                if (generator.UseOverrideSeed)
                {
                    usedSeed = WorldSeed + generator.OverrideSeed;
                }

                generator.Setup(VoxelField, biome, usedSeed);
            }
        }
    }

    [DebugAction("Procedural")]
    void RunProceduralRecordTest()
    {
        RecordProceduralSpawns = true;
        var horizontalRange = 50;
        var offset = -310;

        for (var i = 0; i < 10; i++)
        {
            RecordedSpawns.Clear();
            _worldSeed.Value = GD.RandRange(-10000, 10000);

            for (var x = -horizontalRange; x <= horizontalRange; x++)
            {
                for (var y = -horizontalRange * 2; y < 0; y++)
                {
                    for (var z = -horizontalRange; z < horizontalRange; z++)
                    {
                        InitVoxels(new Vector3I(x, y + offset, z), ChunkSpawnType.Spawn);
                    }
                }
            }

            DumpRecordedSpawns();
        }
    }

    public void RecordSpawn(PackedScene scene, Vector3I pos)
    {
        if (RecordedSpawns.TryGetValue(scene, out var value))
        {
            value.Add(pos.Y);
            RecordedSpawns.AddOrUpdate(
                scene,
                (a) => value,
                (key, oldValue) =>
                {
                    oldValue.Add(pos.Y);
                    return oldValue;
                }
            );
        }
        else
        {
            RecordedSpawns.AddOrUpdate(
                scene,
                (b) => [pos.Y],
                (key, oldValue) =>
                {
                    oldValue.Add(pos.Y);
                    return oldValue;
                }
            );
        }
    }

    private void DumpRecordedSpawns()
    {
        foreach (var spawn in RecordedSpawns)
        {
        }
    }

    public VoxelData InitVoxels(Vector3I pos, ChunkSpawnType type)
    {
        var biome = GetBiomeMappingForDepthIndex(GetIndexForDepthPosition(pos));

        var density = 0f;
        var material = (byte)0;
        
        var biomeConfig = biome.Biome.CachedNode.GetValue3D(biome.Biome.NoiseGraph, pos.X, pos.Y, pos.Z, biome.MinWorldDepth);
        density = biomeConfig.Item1;
        material = (byte)biomeConfig.Item2;
        foreach (var currentGenerator in biome.Biome.Generators)
        {
            var runGenerator = type is ChunkSpawnType.Spawn;
            if (type is ChunkSpawnType.Unloaded)
            {
                runGenerator = currentGenerator.RunForUninitializedChunks;
            }

            if (type is ChunkSpawnType.EntitiesOnly)
            {
                runGenerator = currentGenerator.RunForEntitySpawn;
            }

            if (runGenerator is false)
            {
                continue;
            }

            currentGenerator.Generate(VoxelField, type, biome, pos, ref density, ref material);
        }

        var voxelData = new VoxelData
        {
            density = density,
            materialId = CustomGameManager.ConvertMaterial(material),
        };

        return voxelData;
    }

    public void InitVoxels_EntitiesOnly(Vector3I pos, VoxelData voxelData)
    {
        var biome = GetBiomeMappingForDepthIndex(GetIndexForDepthPosition(pos));


        foreach (var currentGenerator in biome.Biome.Generators)
        {
            if (currentGenerator.RunForEntitySpawn is false)
            {
                continue;
            }

            currentGenerator.Generate(VoxelField, ChunkSpawnType.EntitiesOnly, biome, pos, ref voxelData.density, ref voxelData.materialId);
        }
    }

    private BiomeConfig GetBiomeForPosition(Vector3I pos)
    {
        var height = 0;
        foreach (var biome in _currentBiomeGenerationConfig.BiomeConfigDepths)
        {
            if (pos.Y > height - biome.ModifiedDepth)
            {
                return biome.Biome;
            }

            height -= biome.ModifiedDepth;
        }

        return _defaultBiomeConfig;
    }

    public int GetIndexForDepthPosition(Vector3I pos)
    {
        var height = 0;
        for (var i = 0; i < _currentBiomeGenerationConfig.BiomeConfigDepths.Length; i++)
        {
            var biome = _currentBiomeGenerationConfig.BiomeConfigDepths[i];
            if (pos.Y > height - biome.ModifiedDepth)
            {
                return i;
            }

            height -= biome.ModifiedDepth;
        }

        return 0;
    }

    public BiomeDepthMapping GetBiomeMappingForFirstBiomeConfig(BiomeConfig biomeConfig)
    {
        for (var i = 0; i < _currentBiomeGenerationConfig.BiomeConfigDepths.Length; i++)
        {
            if (_currentBiomeGenerationConfig.BiomeConfigDepths[i].Biome == biomeConfig)
            {
                return _currentBiomeGenerationConfig.BiomeConfigDepths[i];
            }
        }

        return null;
    }

    public int GetIndexForBiomeMapping(BiomeDepthMapping biome)
    {
        for (var i = 0; i < _currentBiomeGenerationConfig.BiomeConfigDepths.Length; i++)
        {
            if (_currentBiomeGenerationConfig.BiomeConfigDepths[i] == biome)
            {
                return i;
            }
        }

        return -1;
    }

    public BiomeDepthMapping GetBiomeMappingForDepthIndex(int index)
    {
        if (index < 0)
        {
            return _defaultDepthMappingLow;
        }

        if (index >= _currentBiomeGenerationConfig.BiomeConfigDepths.Length)
        {
            return _defaultDepthMappingHigh;
        }

        if (_biomeLength is CustomGameSettingsBiomeLength.Infinite)
        {
            return _defaultDepthMappingLow;
        }

        return _currentBiomeGenerationConfig.BiomeConfigDepths[index];
    }

    public int GetTotalDepth(BiomeDepthMapping depthMapping)
    {
        var result = 0;
        foreach (var biomeDepth in _currentBiomeGenerationConfig.BiomeConfigDepths)
        {
            if (biomeDepth == depthMapping)
            {
                return result;
            }

            result += biomeDepth.ModifiedDepth;
        }

        return result;
    }

    public void SpawnProceduralEntity(Vector3 pos, bool networked, PackedScene scene, Vector3 rotation, Action<Node3D> onSpawned = null)
    {
        if (pos.IsFinite() is false)
        {
            Log.Error("Invalid spawn position:\n" + pos);
            onSpawned?.Invoke(null);
            return;
        }

        var roundPos = pos.RoundToVector3I();
        var random = new Pcg32(GetPositionSeed(roundPos), 1442695040888963407UL);
        var entityId = GetPositionSeed(roundPos);
        if (IsObjectMarkedAsDead(entityId))
        {
            onSpawned?.Invoke(null);
            return;
        }

        WorldEntity.LogOperation($"[SpawnProceduralEntity] {pos} {scene.ResourcePath} {networked} START");
        void SetupSpawnedNode(Node3D node, IEntity entity, bool isPooled)
        {
            node.GlobalPosition = VoxelField.WorldOffset + pos;
            node.GlobalRotationDegrees = rotation;
            entity.ChunkEntityComponent.SetChunkId(VoxelField.GetChunkIdFromWorldPosition(node.GlobalPosition));
            entity.ChunkEntityComponent.SetEntityId(entityId);
            entity.ChunkEntityComponent.IsPooled = isPooled;
        }

        if (networked)
        {
            if (LevelManager.Instance.NetworkComponent.HasAuthority() is false)
            {
                if (GodotExtensions.IsValid(scene))
                {
                    WorldEntity.LogOperation($"[SpawnProceduralEntity] {pos} {scene.ResourcePath} {networked} END");
                }

                onSpawned?.Invoke(null);
                return;
            }

            if (_objectsAlive.Add(entityId) is false)
            {
                if (GodotExtensions.IsValid(scene))
                {
                    WorldEntity.LogOperation($"[SpawnProceduralEntity] {pos} {scene.ResourcePath} {networked} END");
                }

                onSpawned?.Invoke(null);
                return;
            }

            var networkPrefabIndex = Network.PrefabManager.GetPrefabIndex(scene);
            BudgetWorker.Instance.EnqueueInThread(
                () =>
                {
                    var instantiateResult = Network.PrefabManager.InstantiateNetworkPrefab(
                        (byte)networkPrefabIndex
                    );
                    BudgetWorker.Instance.Enqueue(
                        () =>
                        {
                            if (Network.LobbyManager?.LocalLobbyMember is null)
                            {
                                return;
                            }

                            var networkId = Network.ComponentManager.GenerateNetworkId();
                            if (networkId.IsValid() is false)
                            {
                                return;
                            }

                            byte clientIndex = Network.LobbyManager.LocalLobbyMember.Index;
                            var node = Network.ComponentManager.ConfigureNetworkPrefabAndAddToTree(
                                    networkPrefabIndex,
                                    networkId,
                                    clientIndex,
                                    instantiateResult
                                )
                                .RootNode as Node3D;

                            SetupSpawnedNode(node, node as IEntity, false);
                            if (GodotExtensions.IsValid(scene))
                            {
                                WorldEntity.LogOperation($"[SpawnProceduralEntity] {pos} {scene.ResourcePath} {networked} END");
                            }

                            onSpawned?.Invoke(node);
                        }
                    );
                }
            );
        }
        else
        {
            BudgetWorker.Instance.EnqueueInThread(() =>
            {
                var node = (Node3D)scene.Instantiate();
                var entity = node as IEntity;
                if (GodotExtensions.IsValid(entity.NetworkGroupComponent))
                {
                    entity.NetworkGroupComponent.Id = random.Next(0, 100_000);
                }

                BudgetWorker.Instance.Enqueue(() =>
                {
                    if (LevelManager.GetActiveWorldRoot(out var root))
                    {
                        root.AddChild(node);
                        SetupSpawnedNode(node, entity, false);
                        if (GodotExtensions.IsValid(scene))
                        {
                            WorldEntity.LogOperation($"[SpawnProceduralEntity] {pos} {scene.ResourcePath} {networked} END");
                        }

                        onSpawned?.Invoke(node);
                    }
                    else
                    {
                        if (GodotExtensions.IsValid(node))
                        {
                            node.QueueFree();
                        }
                    }
                });
            });
        }
    }

    
    // It's hard to believe that in 2024, we still have to copy-paste methods like these every
    // time we need them.
    public static ulong ReinterpretFloat(float f) => Unsafe.As<float, uint>(ref f);

    // https://stackoverflow.com/a/9545731/6059732
    public static ulong GetPositionSeed(Vector3 pos, int seed)
    {
        unchecked
        {
            const long fnvOffsetBasis = 1469598103934665603L;
            const long fnvPrime = 1099511628211L;

            var hash = fnvOffsetBasis; // Offset_basis
            hash = (hash ^ seed) * fnvPrime; // FNV_Prime
            hash = (hash ^ (long)ReinterpretFloat(pos.X)) * fnvPrime; // FNV_Prime
            hash = (hash ^ (long)ReinterpretFloat(pos.Y)) * fnvPrime; // FNV_Prime
            hash = (hash ^ (long)ReinterpretFloat(pos.Z)) * fnvPrime; // FNV_Prime

            return (ulong)hash;
        }
    }

    public ulong GetPositionSeed(Vector3I pos)
    {
        return GetPositionSeed((Vector3)pos, WorldSeed);
    }

    public void OnDestroy()
    {
        // Since the VoxelField is also used by the NavMeshGeneratorComponent we cannot destroy it there
        if (GodotExtensions.IsValid(this) && VoxelField is not null)
        {
            VoxelField.Destroy();
        }
    }

    public void OnUpdate(double delta)
    {
        if (VoxelField == null)
        {
            return;
        }

        VoxelField!.Update(delta);
        if (_hasSpawnedStartCave is false)
        {
            _hasSpawnedStartCave = true;

            if (SpawnStartCave)
            {
                // don't make any other chunks spawn on the main thread
                ChunkPhysicsObjectComponent.GlobalChunksLoaded = false;
                VoxelField.EnsureChunkAtPositionLoaded(
                    Vector3I.Zero,
                    StartCaveRadius + 2,
                    () =>
                    {
                        // make sure the starting cave exists: remove junk and add some voxels
                        VoxelField.AddSphere(Vector3.Zero, StartCaveRadius + 2, MaterialStone);
                        VoxelField.AddSphere(Vector3.Zero, StartCaveRadius, MaterialStone, true);
                        VoxelField.AddBox(
                            new Vector3(0, -2, 0),
                            new Vector3(StartCaveRadius, 1, StartCaveRadius),
                            MaterialStone,
                            false
                        );
                        VoxelField.AddSphere(new Vector3(0, StartCaveRadius, 0), 1.5f, null, true);
                        VoxelField.ClearInstancedMeshesAtPosition(
                            Vector3.Zero,
                            StartCaveRadius + 2
                        );
                        VoxelField.EnsureChunkAreNotDirty(
                            Vector3I.Zero,
                            StartCaveRadius + 2,
                            () =>
                            {
                                FinalizeSceneLoad();
                                ChunkPhysicsObjectComponent.GlobalChunksLoaded = true;
                            }
                        );
                    }
                );
            }
            else
            {
                WaitJob.Create(
                    (_) =>
                    {
                        FinalizeSceneLoad();
                    },
                    1
                );
            }
        }
    }

    private void FinalizeSceneLoad()
    {
        Job.Cancel(ref _finalizeSceneLoadJob);

        var passedTime = 0.0;
        _finalizeSceneLoadJob = Job.Create(
            (_, delta) =>
            {
                passedTime += delta;

                var levelIndex = LevelManager.Instance.CurrentLevelIndex;
                if (LevelManager.Instance.HasEveryPlayerLoadedLevelWithIndex(levelIndex)
                    || passedTime > FinalizeSceneLoadTimeout
                   )
                {
                    LoadingScreenManager.Instance.HideLoadingScreen();
                    Job.Complete(ref _finalizeSceneLoadJob);

                    if (WorldEntity.Instance.IsHub is false)
                    {
                        LiveSplitManager.Instance.StartTimer();
                        GameModeManager.Instance.OnGameModeStart();
                        GameCustomizerUIController.Instance.Hide();
                    }
                }
            }
        );
    }

    public MaterialConfig GetMaterialForId(int materialId)
    {
        if (materialId < 0)
        {
            return null;
        }

        foreach (var currentMaterial in Materials)
        {
            if (currentMaterial.MaterialId == materialId)
            {
                return currentMaterial;
            }
        }

        return MaterialStone;
    }

    public void MarkObjectAsDead(ulong id)
    {
        _objectsMarkedAsDead.Add(id);
    }

    public bool IsObjectMarkedAsDead(ulong id)
    {
        return _objectsMarkedAsDead.Contains(id);
    }

    public void MarkObjectAsDespawned(ulong id)
    {
        _objectsAlive.Remove(id);
    }

    [DebugAction("Procedural")]
    public void DrawVoxelDensities()
    {
    }

    [DebugAction("Update Material Every Second")]
    public void SetUpdateMaterialEverySecond()
    {
        _updateMaterialEverySecond = true;
    }

    public void UpdateProceduralMaterial()
    {
        var compatMode = GodotHelper.GetRenderer() == GodotRenderer.Compatibility;

        try
        {
            // The Materials export variable in the inspector might get shuffled around in order,
            // so we need to sort it by ID. We cannot rely on the order of the exported materials
            var materialArrays = new List<MaterialConfig>(Materials);
            materialArrays.Sort((a, b) => a.MaterialId - b.MaterialId);

            var materialData = Image.CreateEmpty(256, 256, false, Image.Format.Rgbaf);
            var albedoArray = new Array<Image>();
            var albedoWallArray = new Array<Image>();
            var emissionArray = new Array<Image>();
            var normalArray = new Array<Image>();
            var roughnessArray = new Array<Image>();

            foreach (var material in materialArrays)
            {
                albedoArray.Add(material.AlbedoTexture.GetImage());
                albedoWallArray.Add(material.AlbedoWallTexture.GetImage());
                emissionArray.Add(material.EmissionTexture.GetImage());
                normalArray.Add(material.NormalTexture.GetImage());
                roughnessArray.Add(material.RoughnessTexture.GetImage());

                materialData.SetPixel(0, material.MaterialId, compatMode ? material.AlbedoColor : material.AlbedoColor.SrgbToLinear());
                materialData.SetPixel(1, material.MaterialId, compatMode ? material.EmissionColor : material.EmissionColor.SrgbToLinear());
                materialData.SetPixel(2, material.MaterialId, compatMode ? material.BacklightColor : material.BacklightColor.SrgbToLinear());
                materialData.SetPixel(
                    3,
                    material.MaterialId,
                    new Color(material.AlbedoScale, material.EmissionScale, material.NormalDepth, material.NormalScale)
                );
                materialData.SetPixel(
                    4,
                    material.MaterialId,
                    new Color(material.RoughnessScale, 0, 0, 1.0f)
                );
                materialData.SetPixel(
                    5,
                    material.MaterialId,
                    new Color(
                        material.NoiseScale.X,
                        material.NoiseScale.Y,
                        material.NoiseScale.Z,
                        material.NoiseScale.W
                    )
                );
                materialData.SetPixel(6, material.MaterialId, material.NoiseColor);
            }

            var mat = (ShaderMaterial)Material.Duplicate();
            mat.SetShaderParameter(AlbedoParamName, CreateTexture2DArray(albedoArray));
            mat.SetShaderParameter(AlbedoWallParamName, CreateTexture2DArray(albedoWallArray));
            mat.SetShaderParameter(EmissionMapParamName, CreateTexture2DArray(emissionArray));
            mat.SetShaderParameter(NormalMapParamName, CreateTexture2DArray(normalArray));
            mat.SetShaderParameter(RoughnessParamName, CreateTexture2DArray(roughnessArray));
            var texture = ImageTexture.CreateFromImage(materialData);
            mat.SetShaderParameter(MetaParamName, texture);

            Material = mat;
        }
        catch
        {
        }
    }

    private Texture2DArray CreateTexture2DArray(Array<Image> textures)
    {
        var texture = new Texture2DArray();
        texture.CreateFromImages(textures);

        return texture;
    }

    #region DEBUG

    [DebugAction("Biome Teleport")]
    public void ToBiome1()
    {
        TeleportToDepth(0, 0);
    }

    [DebugAction("Biome Teleport")]
    public void ToBiome1End()
    {
        TeleportToDepth(490, 0);
    }

    [DebugAction("Biome Teleport")]
    public void ToBiome2()
    {
        TeleportToDepth(530, 0);
    }

    [DebugAction("Biome Teleport")]
    public void ToBiome2End()
    {
        TeleportToDepth(1100, 0);
    }

    [DebugAction("Biome Teleport")]
    public void ToBiome3()
    {
        TeleportToDepth(1130, 0);
    }

    [DebugAction("Biome Teleport")]
    public void ToBiome4()
    {
        TeleportToDepth(1408, 0);
    }

    [DebugAction("Biome Teleport")]
    public void ToBiomeEnd()
    {
        TeleportToDepth(1430, 0);
    }

    public void TeleportToDepth(int depth, int targetX)
    {
        Player.LocalPlayer.GlobalPosition = new Vector3(targetX, -depth, 0);
    }

    #endregion

    public override void _Notification(int what) => this.ProcessNotification(what);
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    private IEntity __internalEntity;
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

    public ComponentType GetComponentType() => ComponentType.ProceduralCaveComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
