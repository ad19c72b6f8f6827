/*
 * Keeps a tab bar's titles in the current locale and plays a click sound on tab clicks. Both
 * handlers are subscribed in OnEnterTree and removed in OnExitTree, the ILifecycleHandler
 * callbacks. _Notification forwards every notification to LifecycleHelper.
 */
using Godot;
using System.Runtime.CompilerServices;

[GlobalClass]
[ScriptPath("res://scripts/ui/controls/LocalizedTabBar.cs")]
public partial class LocalizedTabBar : TabBar, ILifecycleHandler
{
	[Export]
	public LocalizedString[] TabTitles;

	public void OnEnterTree()
	{
		LocalizationManager.OnLocalChanged += OnLocalChanged;
		base.TabClicked += OnTabClicked;
	}

	private void OnTabClicked(long tab)
	{
		UISoundManager.Instance.Play(UISoundType.Click);
	}

	public void OnExitTree()
	{
		LocalizationManager.OnLocalChanged -= OnLocalChanged;
		base.TabClicked -= OnTabClicked;
	}

	private void OnLocalChanged(string locale)
	{
		// Skips the update when the node is no longer valid.
		if (GodotExtensions.IsValid(this))
		{
			// Entry i titles tab i.
			for (int i = 0; i < TabTitles.Length; i++)
			{
				SetTabTitle(i, TabTitles[i].GetLocalizedValue());
			}
		}
	}

	public override void _Notification(int what)
	{
		ProcessNotification(what);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType()
	{
		return LifecycleUpdateType.None;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what)
	{
		LifecycleHelper.ProcessNotification(this, this, what);
	}
}
