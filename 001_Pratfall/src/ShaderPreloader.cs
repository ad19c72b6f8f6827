/*
 * Warms up shaders on the Compatibility renderer when the shader cache reports it needs
 * precompiling. A background thread loads every path in `AllMaterialPaths` and collects the
 * distinct materials from scenes and material resources. It then queues main-loop tasks on
 * `FrameBudgetTaskRunner.AssetLoader`: three shadow-casting lights, one drawn node per material
 * under `parent`, and a pause after each batch. After a delay, the final task frees every created
 * node, marks the cache compiled and invokes `onComplete`. Static counters written by the thread
 * feed `GetProgress`.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Godot;

[Tool]
[GlobalClass]
public partial class ShaderPreloader : Resource, IPreBuildCallback
{
	/// <summary>
	/// The number of frames `WaitTask` keeps the asset loader stopped before restarting it.
	/// </summary>
	private const int FramesBetweenBatches = 2;

	[Export]
	public bool WaitBetweenBatches = true;

	[Export]
	public int BatchSize = 50;

	[Export]
	public string[] AllMaterialPaths;

	[Export]
	public Mesh CubeMesh;

	/// <summary>
	/// On predelete, this blocks until the worker thread finishes, so the resource is not torn down
	/// while the thread still uses its fields.
	/// </summary>
	public override void _Notification(int what)
	{
		base._Notification(what);
		if (what != NotificationPredelete)
		{
			return;
		}
		
		_thread?.Join();
	}

	/// <summary>
	/// Each early exit invokes `onComplete` before returning; on the full path it is invoked later,
	/// from `FreeFinalScene`.
	/// </summary>
	public static void PreloadMaterials(Node parent, Action onComplete)
	{
		var renderMethod = GodotHelper.GetRenderer();
		if (renderMethod != GodotRenderer.Compatibility)
		{
			onComplete?.Invoke();
			return;
		}
		// When the cache is already compiled, onComplete is invoked at once.
		if (!ShaderCache.NeedsPrecompile())
		{
			onComplete?.Invoke();
			return;
		}
		var shaderPreloader = GD.Load<ShaderPreloader>("res://data/shader_preloader.tres");
		if (!shaderPreloader.IsValid())
		{
			onComplete?.Invoke();
			return;
		}
		shaderPreloader.DoPreloadMaterials(parent, onComplete);
	}

	private Thread _thread;
	
	private void DoPreloadMaterials(Node parent, Action onComplete)
	{
		// Lowest priority keeps the scan from competing with the game, and marking it background
		// lets the process exit while it runs.
		_thread = new Thread(DoPreloadMaterialsInThread)
		{
			Priority = ThreadPriority.Lowest,
			IsBackground = true,
		};
		_thread.Start((parent, onComplete));
	}

	private void DoPreloadMaterialsInThread(object obj)
	{
		var (parent, onComplete) = ((Node, Action))obj;
		var materials = new HashSet<Material>(4096);
		var nodesToFree = new List<Node>(4096);

		// `_totalPaths` is set before scanning, so `GetProgress` starts reporting scan progress
		// right away.
		_totalPaths = AllMaterialPaths.Length;
		_pathsScanned = 0;
		_totalMaterials = 0;
		_materialsCompiled = 0;

		foreach (var path in AllMaterialPaths)
		{
			var resource = GD.Load(path);
			if (resource.IsValid())
			{
				void AddMaterial(string p, Material material)
				{
					materials.Add(material);
				}
				// Passing `nodesToFree` keeps instantiated scenes alive until the final free,
				// instead of queueing them for deletion.
				IterateResourceForMaterials(
					path,
					resource,
					AddMaterial,
					nodesToFree
				);
			}
			Interlocked.Increment(ref _pathsScanned);
		}

		_totalMaterials = materials.Count;

		// Queued tasks run in the order added: lights first, then one task per material with waits
		// between batches, then the final cleanup.
		FrameBudgetTaskRunner.AssetLoader.Add(RenderMaterials);

		void RenderMaterials()
		{
			var directionalLight = new DirectionalLight3D()
			{
				ShadowEnabled = true,
			};
			parent.AddChild(directionalLight);
			nodesToFree.Add(directionalLight);

			var omniLight = new OmniLight3D()
			{
				ShadowEnabled = true,
			};
			parent.AddChild(omniLight);
			nodesToFree.Add(omniLight);

			var spotLight = new SpotLight3D()
			{
				ShadowEnabled = true,
			};
			parent.AddChild(spotLight);
			nodesToFree.Add(spotLight);
		}

		var batchIndex = 0;
		foreach (var material in materials)
		{
			var mat = material;
			FrameBudgetTaskRunner.AssetLoader.Add(RenderTask);

			void RenderTask()
			{
				// A particle process material only compiles when used by `GpuParticles3D`; every
				// other material is put on surface 0 of `CubeMesh`.
				if (mat is ParticleProcessMaterial processMaterial)
				{
					var particles = new GpuParticles3D
					{
						ProcessMaterial = processMaterial,
						Emitting = true,
						Amount = 10,
						Lifetime = 100, // effectively forever
						OneShot = false,
						Explosiveness = 1f,
					};
					parent.AddChild(particles);
					nodesToFree.Add(particles);
				}
				else
				{
					var meshInstance = new MeshInstance3D
					{
						Mesh = CubeMesh,
					};
					meshInstance.SetSurfaceOverrideMaterial(0, mat);
					parent.AddChild(meshInstance);
					nodesToFree.Add(meshInstance);
				}
				Interlocked.Increment(ref _materialsCompiled);
			}
			
			batchIndex++;
			if (!WaitBetweenBatches || batchIndex % BatchSize != 0)
			{
				continue;
			}
			FrameBudgetTaskRunner.AssetLoader.Add(WaitTask);
		}
		
		// Breaks out of the current frame's budget and stops the loader, then restarts it after
		// `FramesBetweenBatches` frames so compilation can catch up.
		void WaitTask()
		{
			// give some time for the cpu to compile shaders and...
			FrameBudgetTaskRunner.AssetLoader.RequestBreak();
			FrameBudgetTaskRunner.AssetLoader.StopUpdate();
			WaitFrameJob.Create(job =>
			{
				FrameBudgetTaskRunner.AssetLoader.StartUpdateJob();
			}, FramesBetweenBatches);
		}

		FrameBudgetTaskRunner.AssetLoader.Add(FreeFinalScene);
		return;

		void FreeFinalScene()
		{
			// ...then wait before freeing everything after the final pass
			WaitJob.Create(job =>
			{
				// Notifications are blocked while the preview nodes are freed, and unblocked
				// before the cache is marked compiled and `onComplete` is invoked.
				LifecycleHelper.BlockAllNotifications = true;
				foreach (var node in nodesToFree)
				{
					if (node.IsValid())
					{
						node.Free();
					}
				}
				LifecycleHelper.BlockAllNotifications = false;
				ShaderCache.MarkCompiled();
				onComplete?.Invoke();
			}, 1.0f);
		}
	}

	/// <summary>
	/// The filter `_ =&gt; true` visits every node of an instantiated scene. For mesh instances it
	/// reads each surface's material and override; for particles it reads surface 0 of each
	/// draw-pass mesh, plus the process material, overlay and override.
	/// </summary>
	private void IterateResourceForMaterials(string path, Resource resource, Action<string, Material> onMaterial,
		List<Node> nodesToFree = null)
	{
		if (!resource.IsValid())
		{
			return;
		}

		if (resource is PackedScene packedScene)
		{
			var instance = packedScene.Instantiate();
			instance.IterateChildrenRecursively(_ => true, node =>
			{
				switch (node)
				{
					case MeshInstance3D meshInstance3D:
					{
						var mesh = meshInstance3D.Mesh;
						if (mesh.IsValid())
						{
							for (var i = 0; i < mesh.GetSurfaceCount(); i++)
							{
								onMaterial(path, mesh.SurfaceGetMaterial(i));
								onMaterial(path, meshInstance3D.GetSurfaceOverrideMaterial(i));
							}
						}
						onMaterial(path, meshInstance3D.MaterialOverlay);
						onMaterial(path, meshInstance3D.MaterialOverride);
						break;
					}
					case GpuParticles3D particles3D:
					{
						for (var i = 0; i < particles3D.GetDrawPasses(); i++)
						{
							var mesh = particles3D.GetDrawPassMesh(i);
							if (mesh.IsValid())
							{
								onMaterial(path, mesh.SurfaceGetMaterial(0));
							}
						}
						onMaterial(path, particles3D.ProcessMaterial);
						onMaterial(path, particles3D.MaterialOverlay);
						onMaterial(path, particles3D.MaterialOverride);
						break;
					}
				}
			});
			// Without a list to hand the instance to, it is queued for deletion right away.
			if (nodesToFree == null)
			{
				instance.QueueFree();
			}
			else
			{
				nodesToFree.Add(instance);
			}
		}
		else if (resource is Material material)
		{
			onMaterial(path, material);
		}
	}

	/// <summary>
	/// These are static and shared between the worker thread and `GetProgress`, which is why they
	/// are updated with `Interlocked` and read with `Volatile`.
	/// </summary>
	private static int _totalPaths;
	private static int _pathsScanned;
	private static int _totalMaterials;
	private static int _materialsCompiled;

	/// <summary>
	/// Scanning counts for 30% and compiling for 70%. For example, 10 of 10 paths scanned with 50
	/// of 200 materials compiled gives 0.3 + 0.25 × 0.7 = 0.475.
	/// </summary>
	public static float GetProgress()
	{
		var total = Volatile.Read(ref _totalPaths);
		if (total == 0)
		{
			return 0f;
		}

		var scanned = Volatile.Read(ref _pathsScanned);
		var materials = Volatile.Read(ref _totalMaterials);
		var compiled = Volatile.Read(ref _materialsCompiled);

		var scanProgress = (float)scanned / total * 0.3f;
		var compileProgress = materials > 0 ? (float)compiled / materials * 0.7f : 0f;

		return scanProgress + compileProgress;
	}
}
