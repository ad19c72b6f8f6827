/*
 * Holds one chunk's voxel grid and drives a three-stage mesh rebuild between the main thread and a
 * worker. SetDirty queues the chunk on its field. When the chunk is dirty and rendering, Update
 * marks a build as running and asks the field to schedule UpdateMeshInThread. The worker samples
 * densities and materials from the field into caches and contours them into the inactive buffer
 * set. It then flags the result ready and queues the chunk again. The next Update hands the result
 * to DualContour3D's finish step, whose callback assigns mesh and collision shape and flips the
 * buffers. When rendering is off, the mesh and collider are dropped and the nodes are removed from
 * the tree.
 */
using Godot;
using System;
using System.Collections.Generic;

public class VoxelChunk3DComponent
{
	[Export] public int ChunkSize = 16;
	public bool HasBorder = true;
	public bool HasChunkIDAsOffset = true;

	[Export] public Material Material;
	[Export] public Vector3I ChunkID;
	public Func<float, float, float, VoxelData> VoxelFunction;
	public Func<float, float, float, Vector3> VoxelNormalFunction;
	public List<ChunkLoaderComponent> ChunkLoaders = new List<ChunkLoaderComponent>();
	public bool IsCustomChunk = false;

	public MeshInstance3D MeshInstance;
	public CollisionShape3D CollisionShape;
	public int ChunkNumber;
	public Vector3 GlobalPosition;
	public bool IsAlive = true;

	public bool IsImposterLoaded = false;
	public Action OnLoadQueue = null;

	#region not important garbage
	/// <summary>
	/// The vertex index map is shared by both buffer sets, not doubled like the lists below.
	/// </summary>
	Dictionary<long, int> vertIndices = new Dictionary<long, int>();
	List<int> _indicesA = new List<int>();
	List<Vector3> _verticesA = new List<Vector3>();
	List<byte> _materialsA = new List<byte>();

	List<int> _indicesB = new List<int>();
	List<Vector3> _verticesB = new List<Vector3>();
	List<byte> _materialsB = new List<byte>();

	/// <summary>
	/// It starts false, so the first build writes into the A lists while the Safe properties expose
	/// the still-empty B lists until the first finish flips it.
	/// </summary>
	bool _safeSwapIsA = false;
	public List<Vector3> SafeVertices => _safeSwapIsA ? _verticesA : _verticesB;
	public List<int> SafeIndices => _safeSwapIsA ? _indicesA : _indicesB;
	public List<byte> SafeMaterials => _safeSwapIsA ? _materialsA : _materialsB;

	public bool UpdateMeshInThread()
	{
		// The method runs only after Update has scheduled it, and never while an earlier result is
		// waiting or being finished.
		if (!_updateRunning || _updateReady || _isFinishing)
			return false;

		// For example, ChunkSize 16, ChunkID (1,0,0) and a border give an offset of (16,0,0), a
		// lower bound of (15,-1,-1) and an upper bound of (33,17,17).
		var chunkOffset = HasChunkIDAsOffset ? ChunkID * ChunkSize : Vector3I.Zero;
		var borderOrNot = HasBorder ? 1 : 0;
		var lowerBound = chunkOffset - Vector3I.One * borderOrNot;
		var upperBound = chunkOffset + Vector3I.One * (ChunkSize + borderOrNot);

		if (_densityCache == null)
		{
			// Each axis holds upper - lower + 3 samples: 18 + 3 = 21 in the example, matching the
			// loops from lower-1 to upper+1 inclusive. The caches are reused across builds until
			// DisableVisuals nulls them.
			_densityCache = new float[upperBound.X - lowerBound.X + 3, upperBound.Y - lowerBound.Y + 3, upperBound.Z - lowerBound.Z + 3];
		}

		if (_materialCache == null)
		{
			_materialCache = new byte[upperBound.X - lowerBound.X + 3, upperBound.Y - lowerBound.Y + 3, upperBound.Z - lowerBound.Z + 3];
		}

		for (int x = lowerBound.X - 1; x <= upperBound.X + 1; x++)
		{
			for (int y = lowerBound.Y - 1; y <= upperBound.Y + 1; y++)
			{
				for (int z = lowerBound.Z - 1; z <= upperBound.Z + 1; z++)
				{
					// Samples come from the field rather than from Voxels, so neighbouring chunks'
					// data fills the border.
					var voxel = _field.GetVoxelAt(new Vector3I(x, y, z));
					_densityCache[x - (lowerBound.X - 1), y - (lowerBound.Y - 1), z - (lowerBound.Z - 1)] = voxel.density;
					_materialCache[x - (lowerBound.X - 1), y - (lowerBound.Y - 1), z - (lowerBound.Z - 1)] = voxel.materialId;
				}
			}
		}

		// The build writes into the set the Safe properties are not exposing, so readers never see
		// half-built lists.
		if (_safeSwapIsA)
			DualContour3D.DualContour3DUpdateMesh_Partial(ref _densityCache, ref _materialCache, lowerBound.X, lowerBound.Y, lowerBound.Z,
				upperBound.X, upperBound.Y, upperBound.Z, -chunkOffset, ref _verticesB, ref vertIndices, ref _indicesB, ref _materialsB);
		else
			DualContour3D.DualContour3DUpdateMesh_Partial(ref _densityCache, ref _materialCache, lowerBound.X, lowerBound.Y, lowerBound.Z,
				upperBound.X, upperBound.Y, upperBound.Z, -chunkOffset, ref _verticesA, ref vertIndices, ref _indicesA, ref _materialsA);

		// Re-queuing lets the field's main-thread pass call Update, which finishes the mesh.
		_updateReady = true;
		_updateRunning = false;
		_field.ChunksNeedingUpdate.Enqueue(this);
		return true;
	}

	public bool Update(double delta)
	{
		// _isFinishing blocks a second finish and any new build until FinishMeshGeneration clears
		// it. If rendering was turned off meanwhile, the result is discarded.
		if (_updateReady && !_isFinishing)
		{
			_isFinishing = true;
			if (!_shouldRender)
			{
				DisableVisuals();
				_isFinishing = false;
				_updateReady = false;
			}
			else
			{
				WorldEntity.LogOperation($"[CHUNK UPDATE] {ChunkID} START");
				if (_safeSwapIsA)
					DualContour3D.DualContour3DUpdateMesh_Finish(_verticesB, vertIndices, _indicesB, _materialsB, FinishMeshGeneration);
				else
					DualContour3D.DualContour3DUpdateMesh_Finish(_verticesA, vertIndices, _indicesA, _materialsA, FinishMeshGeneration);
			}
		}

		// Dirty marks made while a build is running stay set, so they trigger another build once
		// this one completes.
		if (IsDirty() && !_isFinishing && !_updateRunning)
		{
			if (_shouldRender)
			{
				_updateReady = false;
				_updateRunning = true;
				_field.ScheduleThreadUpdate(this);
			}
			else
			{
				DisableVisuals();
			}

			ClearDirty();
		}

		// The return value reflects only the dirty flag, not whether a build is still pending.
		return !_isDirty;
	}
	#endregion

	#region garbage u dont need to look at
	public VoxelChunk3DComponent(int size, Node3D parent, VoxelField3D field, Vector3 worldPosition)
	{
		_parent = parent;
		_field = field;
		GlobalPosition = worldPosition;

		ChunkSize = size;
		// The grid starts with every voxel at density float.MaxValue and material 0.
		Voxels = new VoxelData[ChunkSize, ChunkSize, ChunkSize];

		for (int x = 0; x < ChunkSize; x++)
		{
			for (int y = 0; y < ChunkSize; y++)
			{
				for (int z = 0; z < ChunkSize; z++)
				{
					Voxels[x, y, z] = new VoxelData()
					{
						density = float.MaxValue,
						materialId = 0
					};
				}
			}
		}

		MeshInstance = new MeshInstance3D();
		parent.AddChild(MeshInstance);
		// The mesh renders on bit 1 of the layer mask, and the static body collides on bit 2.
		MeshInstance.SetLayerMask(1 << 1);

		_staticBody = new StaticBody3D();
		_staticBody.CollisionLayer = 1 << 2;
		parent.AddChild(_staticBody);
		CollisionShape = new CollisionShape3D();
		_staticBody.AddChild(CollisionShape);

		// Global positions are set after the nodes join the tree under the parent.
		MeshInstance.GlobalPosition = worldPosition;
		_staticBody.GlobalPosition = worldPosition;
	}

	public bool IsRunningThread => _updateRunning;

	public bool IsRendering => _shouldRender;

	public bool HasCollider => GodotExtensions.IsValid(CollisionShape) && CollisionShape.Shape != null;

	public void SetDirty()
	{
		// A chunk is enqueued at most once per dirty period.
		if (_isDirty)
			return;

		_isDirty = true;
		_field.ChunksNeedingUpdate.Enqueue(this);
	}
	public void ClearDirty() => _isDirty = false;
	public bool IsDirty() => _isDirty;
	public bool IsDirtyOrWaiting => _isDirty || _updateReady || _updateRunning;
	public void SetShouldRender(bool shouldRender)
	{
		_shouldRender = shouldRender;
		SetDirty();
	}

	public void UpdateShouldShowVisually()
	{
		var shouldShow = GetShouldShowVisually();
		// Visibility is changed only when no build is in any stage. Otherwise FinishMeshGeneration
		// applies it when the mesh lands.
		if (!_updateRunning && !_updateReady && !_isFinishing)
		{
			if(GodotExtensions.IsValid(MeshInstance))
				MeshInstance.Visible = shouldShow;
		}
	}

	private bool GetShouldShowVisually()
	{
		// The chunk is visible if any loader wants visual meshes. With no loaders it is hidden.
		foreach (var chunk in ChunkLoaders)
		{
			if (chunk.VisuallyLoadMeshes)
				return true;
		}
		return false;
	}

	private void FinishMeshGeneration(Mesh mesh, ConcavePolygonShape3D shape)
	{
		if (!GodotExtensions.IsValid(_parent))
			return;

		// Only surface 0 gets the material, and a mesh with no surfaces gets none.
		if (mesh.GetSurfaceCount() > 0)
			mesh.SurfaceSetMaterial(0, Material);

		WorldEntity.LogOperation($"[CHUNK UPDATE] {ChunkID} MESH ASSIGN");
		MeshInstance.Mesh = mesh;
		CollisionShape.Shape = shape;
		WorldEntity.LogOperation($"[CHUNK UPDATE] {ChunkID} END");
		MeshInstance.Visible = true;
		MeshInstance.Visible = GetShouldShowVisually();
		// After the flip, the Safe properties expose the buffers just built, and the next build
		// writes into the other set.
		_safeSwapIsA = !_safeSwapIsA;

		// These restore nodes that DisableVisuals took out of the tree.
		if (!_staticBody.IsInsideTree())
			_parent.AddChild(_staticBody);
		if (!MeshInstance.IsInsideTree())
			_parent.AddChild(MeshInstance);

		// The flags are cleared last so that Update can start the next build only after assignment
		// has finished.
		_isFinishing = false;
		_updateReady = false;
		WorldEntity.LogOperation($"[CHUNK UPDATE] {ChunkID} END END");
	}

	public void Destroy()
	{
		MeshInstance?.QueueFree();
		CollisionShape?.QueueFree();
		_staticBody?.QueueFree();
	}

	private void DisableVisuals()
	{
		MeshInstance.Mesh = null;
		CollisionShape.Shape = null;

		if (_staticBody.IsInsideTree())
			_staticBody.GetParent().RemoveChild(_staticBody);

		if (MeshInstance.IsInsideTree())
			MeshInstance.GetParent().RemoveChild(MeshInstance);

		// Freeing the caches makes the next build reallocate them.
		_densityCache = null;
		_materialCache = null;
	}

	/// <summary>
	/// A build moves through these flags in order: _updateRunning, then _updateReady, then
	/// _isFinishing, then all cleared.
	/// </summary>
	private bool _isDirty = false;
	private bool _updateReady = false;
	private bool _isFinishing = false;
	private bool _updateRunning = false;
	private bool _shouldRender = false;

	private float[,,] _densityCache;
	private byte[,,] _materialCache;
	private Node3D _parent;
	private StaticBody3D _staticBody;
	private VoxelField3D _field;
	public VoxelData[,,] Voxels;
	#endregion
}

public struct VoxelData : IEquatable<VoxelData>
{
	/// <summary>
	/// With the explicit parameterless constructor, new VoxelData() gets these initializers.
	/// default(VoxelData) and fresh array elements still hold density 0.
	/// </summary>
	public float density = float.MaxValue;
	public byte materialId = 0;

	public VoxelData()
	{
	}

	public bool Equals(VoxelData other)
	{
		// float.Equals treats NaN as equal to NaN, unlike ==, which keeps Equals consistent with
		// GetHashCode.
		return density.Equals(other.density) && materialId == other.materialId;
	}

	public override bool Equals(object obj)
	{
		if (obj is VoxelData other)
		{
			return Equals(other);
		}
		return false;
	}

	public override int GetHashCode()
	{
		return HashCode.Combine(density, materialId);
	}
}
