using Godot;
using System;


// =============================================================================
/// <summary>
/// Manages the intro scene sequence with panel fading and transition logic.
/// </summary>
// =============================================================================
[GlobalClass]
public partial class IntroSceneManager : Node
{
	// Public Fields
	[ExportGroup("Mappings")]
	[Export]
	public Godot.Collections.Array<Control> Panels;

	[ExportGroup("Settings")]
	[Export]
	public double InitialWaitTime = 1.0;

	[Export]
	public double ShowTime = 3.5;

	[Export]
	public double TimeBetween = 0.5;

	[Export]
	public double FadeTime = 0.5;

	// Private Fields
	readonly TaskQueue _tasks = new TaskQueue(TaskQueueUpdateMode.Job);

	// Event Handlers
	public override void _Ready()
	{
		base._Ready();

		// Panels start visible but transparent so their appearance depends only on the fade tasks.
		foreach (Control panel in Panels)
		{
			if (!panel.IsValid())
			{
				continue;
			}

			panel.Visible = true;
			panel.Modulate = Colors.Transparent;
		}

		_tasks.Add(CommonTasks.Wait(InitialWaitTime));

		for (int i = 0; i < Panels.Count; i++)
		{
			Control panel = Panels[i];

			// Invalid panels are skipped, which leaves no gap in the sequence.
			if (!panel.IsValid())
			{
				continue;
			}

			_tasks.Add(CommonTasks.FadeIn(panel, FadeTime));
			_tasks.Add(CommonTasks.Wait(ShowTime));
			_tasks.Add(CommonTasks.FadeOut(panel, FadeTime));
			_tasks.Add(CommonTasks.Wait(TimeBetween));
		}

		// Scene loading is queued last, so it runs only after every panel has faded out.
		_tasks.Add(LoadNextScene());
	}

	public override void _Input(InputEvent @inputEvent)
	{
		base._Input(@inputEvent);

		// Do nothing if this is the first launch
		if (GameEntry.IsFirstLaunch)
		{
			return;
		}

		// Do nothing if still preloading is not complete
		if (Preloader.Instance.IsValid() && !Preloader.Instance.IsPreloadCompleted)
		{
			return;
		}

		// Ignore when everything already finished.
		if (_tasks.Count <= 1)
		{
			return;
		}

		// Skip with any keypress.
		if (inputEvent.IsPressed())
		{
			// Pending fades and waits are dropped, and only the load step is queued again.
			_tasks.Clear();
			_tasks.Add(LoadNextScene());
		}
	}

	private Func<double, bool> LoadNextScene()
	{
		return (_) =>
		{
			// Invites are enabled before routing, so pending invites take priority over the main
			// menu.
			GameController.Instance.CanAcceptNetworkInvites = true;

			if (Network.LobbyManager.Invites.Count == 0)
			{
				SceneManager.Instance.LoadScene("res://scenes/main_menu.tscn", SceneLoadSettings.Default with { ShowLoadingScreen = false });
			}
			else
			{
				GameController.Instance.CheckInvites();
			}

			return true;
		};
	}
}
