/*
 * Counts nodes of type T or its subclasses as they enter the scene tree while this counter is in
 * it. Count is the total ever added, Current is how many of those are still in the tree, and Peak
 * is the highest Current seen. The counter that entered the tree last becomes Instance.
 */
using Godot;

public partial class NodeCounter<T> : Node where T : Node {
	public static NodeCounter<T> Instance;

	public int Current { get; private set; }
	public int Count { get; private set; }
	public int Peak { get; private set; }

	public override void _EnterTree() {
		base._EnterTree();

		Instance = this;

		GetTree().NodeAdded += OnNodeAdded;
	}
	public override void _ExitTree() {
		base._ExitTree();

		GetTree().NodeAdded -= OnNodeAdded;
	}
	
	private void OnNodeAdded(Node node) {
		System.Type nodeType = node.GetType();
		if (nodeType != typeof(T) && !nodeType.IsSubclassOf(typeof(T)))
			return;
		
		Count++;
		Current++;
		if (Current > Peak)
			Peak = Current;

		// One-shot, so a node that leaves and is added again is counted again and gets a fresh
		// callback.
		node.Connect(Node.SignalName.TreeExiting, Callable.From(() => {
			Current--;
		}), (uint)ConnectFlags.OneShot);
	}
}
