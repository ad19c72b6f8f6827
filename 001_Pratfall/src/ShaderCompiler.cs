/*
 * Compiles shaders up front by handing the materials under PrefabParent to ShaderPreloader, then
 * instantiates the game controller scene. While preloading runs, garbage collection is blocked
 * through GcManager. The block is released on completion, or when an exception is thrown while
 * preloading starts. _Process shows the progress as a percentage on LoadingLabel. The controller
 * is loaded a frame later and retried on failure up to a limit, after which this splash node frees
 * itself.
 */
using System;
using Godot;

// =============================================================================
/// <summary>
/// Executes shader preloading during splash scene to avoid stuttering.
/// </summary>
// =============================================================================
[GlobalClass]
public partial class ShaderCompiler : Node
{
	// Public Fields
	[Export]
	public Node3D PrefabParent;

	[Export]
	public Label LoadingLabel;

	// Private Fields
	private float _cachedProgress = -1f;

	// Event Handlers
	public override void _Ready()
	{
		base._Ready();

		try
		{
			Log.Always($"Start shader compilation at frame: {Engine.GetFramesDrawn()}");

			GcManager.Instance.RequestCollectBlock(this, 3, maxBlockTime: 300_000L);

			ShaderPreloader.PreloadMaterials(
				PrefabParent,
				onComplete: () =>
				{
					GcManager.Instance.ReleaseCollectBlock(this);
					Log.Always($"End shader compilation at frame: {Engine.GetFramesDrawn()}");
					LoadNextScene();
				}
			);
		}
		catch
		{
			GcManager.Instance.ReleaseCollectBlock(this);
		}
	}

	public override void _Process(double delta)
	{
		base._Process(delta);

		float progress = ShaderPreloader.GetProgress();

		// Changes below 0.01 skip the label update. Otherwise a progress of 0.456 is shown as
		// "46%" through the F0 format.
		if (Math.Abs(progress - _cachedProgress) < 0.01f)
		{
			return;
		}

		LoadingLabel.Text = $"{Localization.CompilingShadersText}: {progress * 100f:F0}%";
	}

	private void LoadNextScene(int tryCount = 0)
	{
		if (tryCount > 0)
		{
			Log.Error($"Failed to load GameController, try count:\n{tryCount}");
		}

		// Calls with tryCount 0 through 3 each make one attempt, so there are at most four
		// attempts. The call with 4 only logs and returns, leaving this node in place.
		if (tryCount > 3)
		{
			return;
		}

		WaitFrameJob.Create(
			(_) =>
			{
				try
				{
					Node gameController = SceneCache.CreateInstanceFromScene<Node>("res://scenes/core/game_controller.tscn");

					if (!gameController.IsValid())
					{
						tryCount++;
						LoadNextScene(tryCount);
						return;
					}

					Game.RootNode.AddChild(gameController);
					// This node is freed only after the controller has been added, so the splash
					// stays up until then.
					QueueFree();
				}
				catch
				{
					tryCount++;
					LoadNextScene(tryCount);
				}
			}
		);
	}
}
