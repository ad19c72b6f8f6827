/*
 * Turns Godot node notifications into ILifecycleHandler callbacks. On enter-tree, components
 * register before OnEnterTree runs. On ready, the handler is queued with LifecycleManager, which
 * later calls OnStart. On predelete, the handler is unregistered before OnDestroy.
 */
using Godot;


public static class LifecycleHelper
{
	public static bool BlockAllNotifications = false;
	
	public static void ProcessNotification(ILifecycleHandler handler, int what)
	{
		// The cast to Node happens outside the try block, so a handler that is not a Node throws
		// here.
		ProcessNotification(handler, (Node)handler, what);
	}

	public static void ProcessNotification(this ILifecycleHandler handler, Node node, int what)
	{
		// While this static flag is set, every notification is dropped, including the ones that
		// register and unregister.
		if (BlockAllNotifications)
			return;
		
		// Every exception from a handler callback is caught and logged, so a failing callback does not
		// reach the notifying node.
		try
		{
			// Godot's C# notification constants are long, so the int is widened to match the case
			// labels.
			switch ((long)what)
			{
				case Node.NotificationEnterTree:
					if (handler is IComponent component)
						component.RegisterComponent();
					handler.OnEnterTree();
					break;
				case Node.NotificationReady:
					LifecycleManager.Instance.Register(handler);
					handler.OnReady();
					break;
				case Node.NotificationProcess:
					// The delta comes from the node's own process timing.
					handler.OnUpdate(node.GetProcessDeltaTime());
					break;
				case Node.NotificationPhysicsProcess:
					handler.OnPhysicsUpdate(node.GetPhysicsProcessDeltaTime());
					break;
				case Node.NotificationExitTree:
					handler.OnExitTree();
					break;
				case Node.NotificationPredelete:
					LifecycleManager.Instance.Unregister(handler);
					handler.OnDestroy();
					break;
				case Node.NotificationMovedInParent:
					break;
				case Node.NotificationPaused:
					break;
				case Node.NotificationUnpaused:
					break;
			}
		}
		catch (System.Exception e)
		{
			GD.PushError($"Lifecycle notification {what} failed on {node?.Name}: {e}");
			
		}
	}
}
