using System;
using System.Collections.Generic;
using Godot;

public partial class NodePool<T>: RefCounted where T: Node
{
	private readonly PackedScene _prefab;

	private readonly ObjectPool<NodePoolObject<T>> _pool;
	private readonly List<NodePoolObject<T>> _rentedObjects;

	private NodePool() { }

	public NodePool(PackedScene prefab, int initialSize = 0)
	{
		_prefab            = prefab;
		_rentedObjects     = new List<NodePoolObject<T>>(Math.Max(initialSize, 4));
		_pool = new ObjectPool<NodePoolObject<T>>(
			initialSize,
			() =>
			{
				var t = _prefab.Instantiate<T>();
				// The meta entry ties each instance back to this pool, so code holding only the
				// node can find where to return it.
				t.SetMeta(SharedConstants.PoolMetaName, this);

				return new NodePoolObject<T> { Target = t };
			}
		);
	}

	public void Destroy() { Clear(); }

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		Clear();
	}

	/// <summary>
	/// Get the next <see cref="NodePoolObject{T}" /> from the pool.
	/// </summary>
	public T Get(Node parent = null)
	{
		// The pool is a FIFO queue, so the object handed out is the one returned longest ago; a
		// new one is only instantiated when the queue is empty.
		var obj = _pool.Get();
		var node = obj.Target;
		_rentedObjects.Add(obj);

		if( parent.IsValid() )
		{
			// An instance still under some parent is moved with Reparent, since AddChild on a node
			// that already has a parent fails in Godot.
			if (node.GetParent().IsValid())
			{
				node.Reparent(parent);
			}
			else
			{
				parent.AddChild(node);
			}
		}

		// A fresh instance gets its lifecycle from the engine on first entering the tree, so
		// handlers are re-registered and OnReady is called again only from the second rent onward.
		if( obj.UsageCount > 0 )
		{
			RegisterLifecycleHandler(node);
		}

		obj.UsageCount++;

		return node;
	}

	public bool Return(T node, bool removeFromParent = false)
	{
		if (!node.IsValid())
		{
			return false;
		}

		// Lookup is a linear scan by reference over the rented list, so Return costs O(n) in the
		// number of objects currently rented.
		var (foundIndex, poolObject) = GetRentedObject(node);

		if( foundIndex == -1 || !poolObject.Target.IsValid() )
		{
			Log.Error($"Can't return object, it's not rented or not valid:\n{node}");
			return false;
		}

		if( removeFromParent )
		{
			node.GetParent().RemoveChild(node);
		}

		// Handlers are unregistered and given OnDestroy before the object re-enters the queue,
		// mirroring the re-registration that happens on its next rent.
		UnregisterLifecycleHandler(poolObject.Target);

		_rentedObjects.RemoveAt(foundIndex);
		_pool.Return(poolObject);

		return true;
	}

	public void IncreaseSize(int size) { _pool.IncreaseSize(size); }

	public void ReduceSize(int size)
	{
		if( size < 0 )
		{
			return;
		}

		// Objects are taken from the front of the queue and freed until only the requested count
		// remains; for example, 10 available and a size of 3 frees 7.
		while (_pool.AvailableCount > size)
		{
			var poolObject = _pool.Get();

			if( !poolObject.Target.IsValid() )
			{
				continue;
			}

			// A node inside the scene tree may be mid-frame, so it is queued for freeing; a
			// detached node can be freed immediately.
			if( poolObject.Target.IsInsideTree() )
			{
				poolObject.Target.QueueFree();
			}
			else
			{
				poolObject.Target.Free();
			}
		}
	}

	public void Clear()
	{
		// Only idle objects are freed here; objects still rented stay alive and stay tracked.
		ReduceSize(0);
		var count = _rentedObjects.Count;
	}

	private (int, NodePoolObject<T>) GetRentedObject(Node node)
	{
		for (var i = 0; i < _rentedObjects.Count; i++)
		{
			var current = _rentedObjects[i];

			if( current.Target == node )
			{
				return (i, current);
			}
		}

		return (-1, null);
	}

	private void RegisterLifecycleHandler(Node root)
	{
		root.FindChildrenRecursive<ILifecycleHandler>(
			handler =>
			{
				LifecycleManager.Instance.Register(handler);
				handler.OnReady();
			},
			withSelf: true
		);
	}

	private void UnregisterLifecycleHandler(Node root)
	{
		root.FindChildrenRecursive<ILifecycleHandler>(
			handler =>
			{
				LifecycleManager.Instance.Unregister(handler);
				handler.OnDestroy();
			},
			withSelf: true
		);
	}

	public override string ToString() { return $"NodePool<{typeof(T).Name}>, Pool: {_pool}"; }
}

public class NodePoolObject<T>: IPooledObject where T: Node
{
	public T Target;

	public int UsageCount;

	public bool IsInPool { get; set; }
	public void OnReturn() { }
}
public class ObjectPool<T> where T : IPooledObject, new()
{
	public delegate T InitializationCallback();

	private readonly int _initialSize;

	private readonly InitializationCallback _initializationCallback;
	private readonly Queue<T>               _pool;

	public ObjectPool(InitializationCallback initializationCallback = null)
	{
		_initialSize = 0;
		_pool        = new Queue<T>();

		_initializationCallback = initializationCallback;
	}

	// Initializes the pool with a specific initial size. Optionally takes an initialization callback.
	public ObjectPool(int initialSize, InitializationCallback initializationCallback = null)
	{
		_initialSize = initialSize;
		_pool        = new Queue<T>(_initialSize);

		_initializationCallback = initializationCallback;

		IncreaseSize(_initialSize);
	}

	// Returns the initial size of the pool.
	public int InitialSize => _initialSize;

	// Returns the number of available objects in the pool.
	public int AvailableCount => _pool.Count;

	// Returns the number of rented objects from the pool.
	public int RentedCount { get; private set; }

	// Controls whether verbose logging is enabled.
	public bool EnableVerboseLogging { get; set; }

	// Gets an object from the pool, initializing a new one if the pool is empty
	public T Get()
	{
		T obj;

		if( _pool.Count == 0 )
		{
			obj = _initializationCallback != null ? _initializationCallback() : new T();
		}
		else
		{
			obj = _pool.Dequeue();
		}

		obj.IsInPool = false;
		RentedCount++;
		return obj;
	}

	// Gets an object from the pool with a custom initialization callback.
	public T Get(InitializationCallback onInitializationOverride)
	{
		T obj;

		if( _pool.Count == 0 )
		{
			if( onInitializationOverride != null )
			{
				obj = onInitializationOverride();
			}
			else if( _initializationCallback != null )
			{
				obj = _initializationCallback();
			}
			else
			{
				obj = new T();
			}
		}
		else
		{
			obj = _pool.Dequeue();
		}

		obj.IsInPool = false;
		RentedCount++;
		return obj;
	}

	// Returns an object to the pool and returns false if the object is already in the pool or the rent count is zero.
	public bool Return(T obj)
	{
		// RentedCount is the only guard against returning more objects than were handed out, which
		// would let it go negative.
		if (obj == null || obj.IsInPool || RentedCount == 0)
		{
			return false;
		}

		obj.IsInPool = true;
		obj.OnReturn();
		_pool.Enqueue(obj);
		RentedCount--;
		return true;
	}

	// Increases the size of the pool by creating the specified number of additional objects.
	public void IncreaseSize(int size)
	{
		if( size <= 0 )
		{
			return;
		}

		for (var i = 0; i < size; i++)
		{
			// IncreaseSize uses only the pool's own callback, never a per-call override passed to
			// Get.
			var obj = _initializationCallback != null ? _initializationCallback() : new T();
			_pool.Enqueue(obj);
		}
	}

	// All object of type T must implement the IPooledObject interface to ensure lifecycle events are respected.
	public override string ToString() { return $"Initial Size: {InitialSize,-5} Available: {AvailableCount,-5} Rented: {RentedCount,-5}"; }
}
