/*
 * Batches drawing of many copies of each mesh. The first AddInstance for a mesh creates a
 * DynamicMultiMesh, wraps it in a child MultiMeshInstance3D and caches it by mesh, and later calls
 * reuse it. Callers keep the returned index and pass it back, with the same mesh, to
 * UpdateInstance and RemoveInstance.
 */
using System.Collections.Generic;
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/entity.svg")]
public partial class InstanceDrawManager : Node3D, IEntity, ILifecycleHandler
{
    public static InstanceDrawManager Instance;

    public override void _EnterTree()
    {
        base._EnterTree();
        // This is set on every tree entry, so the manager that entered most recently is the one
        // reached through Instance.
        Instance = this;
    }

    public Dictionary<Mesh, DynamicMultiMesh> MultiMeshes = new();

    public int AddInstance(Mesh mesh, Transform3D transform)
    {
        if (!MultiMeshes.TryGetValue(mesh, out var multiMesh))
        {
            multiMesh = new DynamicMultiMesh();
            // The multimesh uses 3D transforms, matching the Transform3D values passed to it.
            multiMesh.TransformFormat = MultiMesh.TransformFormatEnum.Transform3D;
            multiMesh.Mesh = mesh;
            var multiMeshInstance = new MultiMeshInstance3D();
            multiMeshInstance.Multimesh = multiMesh;
            AddChild(multiMeshInstance, @internal: InternalMode.Disabled);
            MultiMeshes.Add(mesh, multiMesh);
        }

        return multiMesh.AddInstance(transform);
    }

    public void UpdateInstance(Mesh mesh, int instanceIndex, Transform3D transform)
    {
        // A mesh that was never added is ignored here rather than getting a new multimesh.
        if (MultiMeshes.TryGetValue(mesh, out var multiMesh))
        {
            multiMesh.SetInstanceTransform(instanceIndex, transform);
        }
    }

    public void RemoveInstance(Mesh mesh, int instanceIndex)
    {
        if (MultiMeshes.TryGetValue(mesh, out var multiMesh))
        {
            multiMesh.FreeInstance(instanceIndex);
        }
    }

    [DebugAction("InstanceDrawManager")]
    private void DumpInstanceCounts()
    {
        foreach (var kvp in MultiMeshes)
        {
        }
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
}
