/*
 * Turns off automatic quitting so window close requests are routed through Game.Quit(0, 0.5f)
 * instead.
 */
using Godot;

public partial class GameNotificationHandler : Node
{
	public override void _Ready()
	{
		base._Ready();
		GetTree().AutoAcceptQuit = false;
	}

	public override void _Notification(int what)
	{
		base._Notification(what);
		if (what == NotificationWMCloseRequest)
		{
			Game.Quit(0, 0.5f);
		}
	}
}
