/*
 * Builds a cube-shaped voxel density grid, stamps a baked signed distance field into it, and turns
 * the grid into a rendered mesh with a matching concave collider. OnStart fills the grid with air,
 * writes the baked shape centred in it through AddMesh, creates the mesh and static-body children,
 * then calls GenerateMesh. GenerateMesh copies the grid plus a one-cell border into flat arrays
 * and hands them to DualContour3D. Its finish callback installs the mesh and material, then
 * rebuilds the collider. The vertex, index and material lists are fields shared by GenerateMesh
 * and UpdateCollider, so the collider follows the last contouring pass.
 */
using Godot;
using System;
using System.Collections.Generic;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class VoxelFieldInstance : Node3D, IComponent, ILifecycleHandler
{
    /// <summary>
    /// Grid edge length before Resolution is applied; the grid holds (VoxelSize * Resolution) cells
    /// per axis, e.g. 16 * 1 gives 16 per axis and 4096 cells in all.
    /// </summary>
    [Export] public int VoxelSize = 16;
    /// <summary>
    /// Both child nodes are scaled by 1 / Resolution, so a 32-cell grid at Resolution 2 is drawn at
    /// half scale.
    /// </summary>
    [Export] public int Resolution = 1;

    /// <summary>
    /// Dereferenced unconditionally in OnStart, so it must be assigned before the node starts.
    /// </summary>
    [Export] public BakedMeshSDF BakedMesh;
    [Export] public MaterialConfig MeshMaterialConfig;

    /// <summary>
    /// Applied to surface 0 of each generated mesh, while MeshMaterialConfig supplies the material
    /// id written into voxels.
    /// </summary>
    [Export] public Material Material;

    /// <summary>
    /// Both delegates are assigned in OnStart and take grid-space coordinates rather than world
    /// positions.
    /// </summary>
    public Func<float, float, float, VoxelData> VoxelFunction;
    public Func<float, float, float, Vector3> VoxelNormalFunction;
    public MeshInstance3D MeshInstance;
    public CollisionShape3D CollisionShape;
    /// <summary>
    /// Indexed [x, y, z] from 0 to size - 1; GetVoxelAt returns air outside that range, and
    /// SetVoxelAtDirectly drops writes there.
    /// </summary>
    public VoxelData[,,] Voxels;
    private ArrayMesh _mesh;
    private StaticBody3D _staticBody;
    private bool _isDirty;
    public void OnStart()
    {
        int size = VoxelSize * Resolution;
        // Must be allocated before AddMesh below, which writes into it.
        Voxels = new VoxelData[size, size, size];

        for (int x = 0; x < size; x++)
            for (int y = 0; y < size; y++)
                for (int z = 0; z < size; z++)
                {
                    // Initialize with "empty" (high positive density indicates air in this system)
                    Voxels[x, y, z] = new VoxelData { density = float.MaxValue, materialId = 0 };
                }
        // Setting the origin to half the grid minus half the shape centres the shape: with size 16
        // and a shape 8 cells wide, the origin is 4 and the shape spans cells 4 to 12.
        var dimensions = (Vector3)BakedMesh.VoxelDimensions * BakedMesh.CellSize * BakedMesh.WorldScale * Resolution;
        AddMesh(Vector3.One * 0.5f * size - dimensions * 0.5f, BakedMesh, Transform3D.Identity, MeshMaterialConfig, false);

        VoxelFunction = (x, y, z) => SampleField(x, y, z);
        // Central differences of the sampled density; since positive density means air, the
        // gradient points out of the solid, giving an outward normal.
        VoxelNormalFunction = (x, y, z) =>
        {
            float eps = 0.005f;
            float dX = SampleField(x + eps, y, z).density - SampleField(x - eps, y, z).density;
            float dY = SampleField(x, y + eps, z).density - SampleField(x, y - eps, z).density;
            float dZ = SampleField(x, y, z + eps).density - SampleField(x, y, z - eps).density;
            return new Vector3(dX, dY, dZ).Normalized();
        };

        _mesh = new ArrayMesh();

        MeshInstance = new MeshInstance3D();
        MeshInstance.Mesh = _mesh;
        MeshInstance.Scale = (1.0f / Resolution) * Vector3.One;
        AddChild(MeshInstance);

        _staticBody = new StaticBody3D();
        _staticBody.CollisionLayer = 4;
        _staticBody.Scale = (1.0f / Resolution) * Vector3.One;
        AddChild(_staticBody);

        CollisionShape = new CollisionShape3D();
        _staticBody.AddChild(CollisionShape);

        // Runs last because the finish callback writes into MeshInstance and CollisionShape, which
        // must already exist.
        GenerateMesh();
    }

    
    /// <summary>
    /// Expands the indexed triangles into one position per index, because SetFaces takes
    /// consecutive triples of positions; it reads the lists filled by the last contouring pass.
    /// </summary>
    private void UpdateCollider()
    {
        var shape = new ConcavePolygonShape3D();
        var vertices = new List<Vector3>();
        for (int i = 0; i < indices.Count; i++)
        {
            vertices.Add(vertArray[indices[i]]);
        }
        shape.SetFaces(vertices.ToArray());
        CollisionShape.Shape = shape;
    }
    
    public void GenerateMesh()
    {
        int size = VoxelSize * Resolution;
        int minX = 0;
        int minY = 0;
        int minZ = 0;
        int maxX = size;
        int maxY = size;
        int maxZ = size;
        
        // Each axis holds size + 3 samples, for coordinates -1 through size + 1; with size 16 that
        // is 19, and coordinate x is stored at index x + 1. Border samples outside the grid read
        // as air, so the surface closes at the grid faces.
        float[,,] densities = new float[maxX - minX + 3, maxY - minY + 3, maxZ - minZ + 3];
        byte[,,] materialIds = new byte[maxX - minX + 3, maxY - minY + 3, maxZ - minZ + 3];

        for (int x = minX - 1; x <= maxX + 1; x++)
        {
            for (int y = minY - 1; y <= maxY + 1; y++)
            {
                for (int z = minZ - 1; z <= maxZ + 1; z++)
                {
                    VoxelData d = GetVoxelAt(new Vector3I(x, y, z));
                    densities[x - (minX - 1), y - (minY - 1), z - (minZ - 1)] = d.density;
                    materialIds[x - (minX - 1), y - (minY - 1), z - (minZ - 1)] = d.materialId;
                }
            }
        }

        // We pass the overall bounds to ensure edges match up even with marching cubes samples
        DualContour3D.DualContour3DUpdateMesh_Partial(ref densities, ref materialIds, 0, 0, 0,
            size,
            size,
            size, 
            Vector3.One * size * -0.5f, // relative to parent node
            ref vertArray, ref vertIndices, ref indices, ref materials);
            
        // Only the mesh argument is used; the collider is rebuilt from the shared lists rather
        // than from the shape argument.
        DualContour3D.DualContour3DUpdateMesh_Finish(vertArray, vertIndices, indices, materials, (mesh, shape) =>
        {
            MeshInstance.Mesh = _mesh = (ArrayMesh)mesh;
            // An all-air grid can produce a mesh with no surfaces, so the material is set only
            // when surface 0 exists.
            if (_mesh.GetSurfaceCount() > 0)
            {
                _mesh.SurfaceSetMaterial(0, Material);
            }
            UpdateCollider();
        });
    }

    /// <summary>
    /// These are fields passed by ref to the contouring step, so their contents are still available
    /// when UpdateCollider runs afterwards.
    /// </summary>
    List<Vector3> vertArray = new();
    Dictionary<long, int> vertIndices = new();
    List<int> indices = new();
    List<byte> materials = new();

    private VoxelData GetVoxelAt(Vector3I pos)
    {
        int s = VoxelSize * Resolution;
        // Anything outside the grid reads as air with material 0.
        if (pos.X >= 0 && pos.X < s && pos.Y >= 0 && pos.Y < s && pos.Z >= 0 && pos.Z < s)
            return Voxels[pos.X, pos.Y, pos.Z];
        return new VoxelData { density = float.MaxValue, materialId = 0 };
    }

    /// <summary>
    /// Blends the eight surrounding cell densities by their fractional offsets and takes the
    /// material from the nearest corner alone. For x = 2.3, x0 is 2, x1 is 3 and dx is 0.3, so
    /// along x the density is 70 percent cell 2 and 30 percent cell 3. The material comes from x =
    /// 2 because dx is below 0.5.
    /// </summary>
    public VoxelData SampleField(float x, float y, float z)
    {
        // Trilinear Interpolation for smooth distance fields
        int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y), z0 = Mathf.FloorToInt(z);
        int x1 = x0 + 1, y1 = y0 + 1, z1 = z0 + 1;
        float dx = x - x0, dy = y - y0, dz = z - z0;

        float c000 = GetVoxelAt(new Vector3I(x0, y0, z0)).density;
        float c001 = GetVoxelAt(new Vector3I(x0, y0, z1)).density;
        float c010 = GetVoxelAt(new Vector3I(x0, y1, z0)).density;
        float c011 = GetVoxelAt(new Vector3I(x0, y1, z1)).density;
        float c100 = GetVoxelAt(new Vector3I(x1, y0, z0)).density;
        float c101 = GetVoxelAt(new Vector3I(x1, y0, z1)).density;
        float c110 = GetVoxelAt(new Vector3I(x1, y1, z0)).density;
        float c111 = GetVoxelAt(new Vector3I(x1, y1, z1)).density;

        float c00 = Mathf.Lerp(c000, c100, dx);
        float c01 = Mathf.Lerp(c001, c101, dx);
        float c10 = Mathf.Lerp(c010, c110, dx);
        float c11 = Mathf.Lerp(c011, c111, dx);

        float c0 = Mathf.Lerp(c00, c10, dy);
        float c1 = Mathf.Lerp(c01, c11, dy);

        float finalD = Mathf.Lerp(c0, c1, dz);
        int nearX = dx < 0.5f ? x0 : x1;
        int nearY = dy < 0.5f ? y0 : y1;
        int nearZ = dz < 0.5f ? z0 : z1;
        byte matId = GetVoxelAt(new Vector3I(nearX, nearY, nearZ)).materialId;

        return new VoxelData { density = finalD, materialId = matId };
    }

    /// <summary>
    /// Writes a baked distance field into the box from origin to origin plus its scaled size, using
    /// rounded and inclusive bounds. Each cell gets the average of up to 27 field samples. Filling
    /// keeps the smaller density, which forms a union. Cutting keeps the larger of the current
    /// density and the negated sample, which turns solid inside the shape into air.
    /// </summary>
    public void AddMesh(Vector3 origin, BakedMeshSDF bakedMeshSdf, Transform3D transform, MaterialConfig material = null, bool cut = false)
    {
        var dimensions = (Vector3)bakedMeshSdf.VoxelDimensions * bakedMeshSdf.CellSize * bakedMeshSdf.WorldScale * Resolution;
        Vector3 p1 = origin;
        Vector3 p2 = origin + dimensions;
        Vector3I minP = new Vector3I(Mathf.RoundToInt(p1.X), Mathf.RoundToInt(p1.Y), Mathf.RoundToInt(p1.Z));
        Vector3I maxP = new Vector3I(Mathf.RoundToInt(p2.X), Mathf.RoundToInt(p2.Y), Mathf.RoundToInt(p2.Z));

        for (int x = minP.X; x <= maxP.X; x++)
        {
            for (int y = minP.Y; y <= maxP.Y; y++)
            {
                for (int z = minP.Z; z <= maxP.Z; z++)
                {
                    Vector3I vPos = new Vector3I(x, y, z);

                    // 1. Supersample the standard SDF mesh
                    float totalDensity = 0;
                    int samples = 0;
                    int SSAA = 3;

                    for (int sx = 0; sx < SSAA; sx++)
                    {
                        for (int sy = 0; sy < SSAA; sy++)
                        {
                            for (int sz = 0; sz < SSAA; sz++)
                            {
                                // Sample points sit at the centres of a 3 x 3 x 3 sub-grid, at
                                // offsets of 1/6, 1/2 and 5/6 of a cell.
                                Vector3 jitter = new Vector3((sx + 0.5f) / SSAA, (sy + 0.5f) / SSAA, (sz + 0.5f) / SSAA);
                                Vector3 localVPos = (Vector3)vPos + jitter;
                                // Maps the sample from grid space into the baked field's cell
                                // coordinates by removing the origin, undoing the transform and
                                // dividing by the combined world, cell and resolution scale.
                                Vector3 voxelCoords = transform.Inverse() * (localVPos - origin) / (bakedMeshSdf.WorldScale * bakedMeshSdf.CellSize * Resolution);

                                // Samples that fall outside the baked field are skipped rather
                                // than counted as air, so cells at the box edge average only the
                                // samples that land inside it.
                                if (voxelCoords.X >= 0 && voxelCoords.X < bakedMeshSdf.VoxelDimensions.X &&
                                    voxelCoords.Y >= 0 && voxelCoords.Y < bakedMeshSdf.VoxelDimensions.Y &&
                                    voxelCoords.Z >= 0 && voxelCoords.Z < bakedMeshSdf.VoxelDimensions.Z)
                                {
                                    totalDensity += bakedMeshSdf.GetVoxel(voxelCoords.X, voxelCoords.Y, voxelCoords.Z);
                                    samples++;
                                }
                            }
                        }
                    }

                    // Cells where no sample landed keep their current value.
                    if (samples > 0)
                    {
                        float nD = totalDensity / samples;

                        VoxelData cur = GetVoxelAt(vPos);

                        // For additive union: densities approach distance field metrics
                        // The shape is filled where density <= 0.

                        if (cut)
                        {
                            // Inverting the mesh for cutting:
                            // Only modify voxels that are already closer inside the new shell
                            // A generic cutting algorithm compares against -nD

                            if (cur.density < -nD)
                            {
                                cur.density = -nD; // Cut it away
                                if (material != null && material.IsValid())
                                    cur.materialId = material.MaterialId;
                            }
                        }
                        else
                        {
                            if (cur.density > nD)
                            {
                                cur.density = nD; // Fill it

                                if (material != null && material.IsValid())
                                {
                                    cur.materialId = material.MaterialId;
                                    // Also paints the 26 surrounding cells with the same material
                                    // and keeps their densities; SetVoxelAtDirectly drops
                                    // neighbours past the grid edge.
                                    SetMaterialNeighboursAt(vPos, material.MaterialId);
                                }
                            }
                        }

                        // Written back even when unchanged; writes outside the grid are ignored.
                        SetVoxelAtDirectly(vPos, cur);
                    }
                }
            }
        }
    }

    private void SetMaterialNeighboursAt(Vector3I pos, byte matId)
    {
        for (int nx = -1; nx <= 1; nx++)
            for (int ny = -1; ny <= 1; ny++)
                for (int nz = -1; nz <= 1; nz++)
                {
                    if (nx == 0 && ny == 0 && nz == 0) continue;
                    VoxelData vd = GetVoxelAt(pos + new Vector3I(nx, ny, nz));
                    vd.materialId = matId;
                    SetVoxelAtDirectly(pos + new Vector3I(nx, ny, nz), vd);
                }
    }

    private void SetVoxelAtDirectly(Vector3I pos, VoxelData data)
    {
        int s = VoxelSize * Resolution;
        if (pos.X >= 0 && pos.X < s && pos.Y >= 0 && pos.Y < s && pos.Z >= 0 && pos.Z < s)
            Voxels[pos.X, pos.Y, pos.Z] = data;
    }

    private int Mod(int val, int mod) => (val % mod + mod) % mod;
    
    /// <summary>
    /// Forwards every engine notification to ProcessNotification.
    /// </summary>
    public override void _Notification(int what) => ProcessNotification(what);
}
