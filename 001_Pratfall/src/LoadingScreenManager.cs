/*
 * Shows and hides a loading-screen overlay for scene changes, with optional fade and scale
 * animations queued on a task queue. The instance registers itself as the static Instance in
 * _Ready and runs with ProcessMode Always. IsVisible guards both ShowLoadingScreen and
 * HideLoadingScreen, so a repeated call does nothing, except that ShowLoadingScreen still runs its
 * callback at once. Animated steps go on _tasks, so the callback or the canvas hide runs only
 * after the animations queued before it. LoadedSceneData simply pairs a scene path with its root
 * node.
 */
using Godot;
using System;

// =============================================================================
/// <summary>
/// Stores the state of a loaded scene, including its path and root node.
/// </summary>
// =============================================================================
public class LoadedSceneData
{
	// Public Fields
	public string Path;
	public Node RootNode;

	// Public Methods
	public override string ToString()
	{
		return $"Path: {Path}, RootNode: {RootNode}";
	}
}

// =============================================================================
/// <summary>
/// Manages the loading screen UI and animations for scene transitions.
/// </summary>
// =============================================================================
[GlobalClass]
public partial class LoadingScreenManager : Node
{
	// Public Static Fields
	public static LoadingScreenManager Instance;

	// Public Fields
	[ExportGroup("Mappings")]
	[Export]
	public CanvasLayer CanvasLayer;

	[Export]
	public Control Root;

	[Export]
	public Label TextLabel;

	[ExportGroup("Settings")]
	[Export]
	public double FadeTime = 0.4;

	[Export]
	public double TextScaleTime = 0.6;

	[Export]
	public Vector2 TextLabelScale = Vector2.One * 2.0f;

	[Export]
	public double TextChangeFadeTime = 0.3;

	// Public Properties
	public bool IsVisible { get; private set; }

	// Private Fields
	readonly TaskQueue _tasks = new TaskQueue(TaskQueueUpdateMode.Job);

	// Public Methods
	public void ShowLoadingScreen(bool animated, Action onComplete = null)
	{
		// When already showing, the callback still runs right away, so a caller that chains work
		// on onComplete still proceeds.
		if (IsVisible)
		{
			onComplete?.Invoke();
			return;
		}

		IsVisible = true;

		if (CanvasLayer.IsValid())
		{
			CanvasLayer.Visible = true;
		}

		// Putting the pivot at the label's centre makes the scale animation grow and shrink around
		// its middle rather than its top-left corner.
		TextLabel.PivotOffset = TextLabel.Size / 2.0f;
		SetLoadingScreenText(Tr(Localization.LoadingText));

		if (animated)
		{
			// Root starts transparent so the fade-in begins from nothing.
			Root.Modulate = Colors.Transparent;

			_tasks.Add(
				CommonTasks.FadeIn(Root, FadeTime),
				CommonTasks.FadeIn(TextLabel, FadeTime),
				CommonTasks.Scale(TextLabel, TextLabelScale, Vector2.One, TextScaleTime)
			);

			// This is queued after the animation group, so onComplete runs once those animations
			// are done.
			_tasks.Add(CommonTasks.Execute(onComplete));
		}
		else
		{
			Root.Modulate = Colors.White;
			TextLabel.Modulate = Colors.White;
			TextLabel.Scale = Vector2.One;
			onComplete?.Invoke();
		}
	}

	public void HideLoadingScreen(bool animated = true)
	{
		if (!IsVisible)
		{
			return;
		}

		IsVisible = false;

		if (animated)
		{
			_tasks.Add(
				CommonTasks.FadeOut(Root, FadeTime),
				CommonTasks.FadeOut(TextLabel, FadeTime),
				CommonTasks.Scale(TextLabel, Vector2.One, TextLabelScale, TextScaleTime)
			);

			_tasks.Add(CommonTasks.Execute(() =>
			{
				// IsVisible is checked again because ShowLoadingScreen may have been called while
				// the fade-out was still queued. Hiding the canvas then would blank a screen that
				// should stay visible.
				if (!IsVisible && CanvasLayer.IsValid())
				{
					CanvasLayer.Visible = false;
				}

				SetLoadingScreenTextVisible(true);
			}));
		}
		else
		{
			if (CanvasLayer.IsValid())
			{
				CanvasLayer.Visible = false;
			}

			SetLoadingScreenTextVisible(true);
		}
	}

	public void SetLoadingScreenTextVisible(bool visible)
	{
		TextLabel.Visible = visible;
	}

	public void SetLoadingScreenText(string text, bool animated = false)
	{
		if (animated)
		{
			_tasks.Add(
				CommonTasks.FadeTextChange(TextLabel, text, TextChangeFadeTime)
			);
		}
		else
		{
			TextLabel.Text = text;
		}
	}

	// Event Handlers
	public override void _Ready()
	{
		base._Ready();

		Instance = this;

		ProcessMode = ProcessModeEnum.Always;
		// The canvas stays hidden until the first ShowLoadingScreen call.
		CanvasLayer.Visible = false;
	}
}
