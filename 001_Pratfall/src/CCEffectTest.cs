/*
 * Holds the exported settings of one crowd-control effect as a Godot resource. Its Trigger reports
 * failure and its CanRun reports false by default, so an effect only becomes runnable when a
 * subclass overrides them.
 */
using Godot;
using Godot.Collections;

[GlobalClass]
public partial class CCEffect : Resource
{
    [Export] public string Id;
    [Export] public string TricksId;
    [Export] public bool Visible = true;
    [Export] public bool Sellable = true;
    [Export] public bool PoolingDisabled = false;
    [Export]
    public CCEffectMorality Morality = CCEffectMorality.Neutral;
    [Export] public string DisplayName;
    [Export] public string Description;
    [Export] public int Price = 10;
    [Export] public int RetryCount = 5;
    [Export] public float RetryDelay = 3.0f;
    [Export] public string[] Categories;

    /// <summary>
    /// Subclasses override this to apply the effect for the named user; the default always yields
    /// FAILURE.
    /// </summary>
    public virtual CCEffectResult Trigger(string username)
    {
        return CCEffectResult.FAILURE;
    }

    /// <summary>
    /// The connection checks this before queuing an instance; returning false here keeps the effect
    /// from ever being queued.
    /// </summary>
    public virtual bool CanRun()
    {
        return false;
    }
}
