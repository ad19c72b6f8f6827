/*
 * A MultiMesh that lets callers add and remove instances one at a time. Freed slot indices are
 * recycled in last-in, first-out order. When none are free, the instance count grows by one while
 * keeping the existing buffer data. A freed instance stays in the buffer but is moved far above
 * the scene.
 */
using Godot;
using System;
using System.Collections.Generic;

[GlobalClass]
public partial class DynamicMultiMesh : MultiMesh
{

    /// <summary>
    /// Indices handed back by FreeInstance. AddInstance pops from the end, so the most recently
    /// freed slot is reused first.
    /// </summary>
    List<int> _freeIndices = new List<int>();
    Transform3D _offScreenTransform = new Transform3D(Basis.Identity, new Vector3(0, 100000, 0));
    public int AddInstance(Transform3D transform)
    {
        // Without a free slot, the new instance takes the index just past the current last one.
        int index = InstanceCount;
        if (_freeIndices.Count > 0)
        {
            index = _freeIndices[_freeIndices.Count - 1];
            _freeIndices.RemoveAt(_freeIndices.Count - 1);
        }
        else
        {
            // The buffer is read before and after the count change, and the old values are copied
            // into the new one so existing transforms survive the resize.
            float[] oldBuffer = Buffer;
            InstanceCount += 1;
            float[] newBuffer = Buffer;
            System.Array.Copy(oldBuffer, newBuffer, Math.Min(oldBuffer.Length, newBuffer.Length));
            Buffer = newBuffer;
        }
        SetInstanceTransform(index, transform);
        ResetInstancePhysicsInterpolation(index);
        return index;
    }

    public void FreeInstance(int index)
    {
        // Ignoring an index that is already free keeps it from being queued twice and later handed
        // to two callers.
        if (!_freeIndices.Contains(index))
        {
            _freeIndices.Add(index);
            // Visually hide it by moving far away
            SetInstanceTransform(index, _offScreenTransform);
            ResetInstancePhysicsInterpolation(index);
        }
    }



}
