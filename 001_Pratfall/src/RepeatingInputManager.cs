/*
 * Turns a held UI direction into repeated focus moves, or into slider steps for left and right. A
 * new press sets that direction's own timer to 0.4 s. Once the timer runs out an action fires, and
 * the timer refills with the current interval, which starts at 0.1 s and falls by 0.02 for each
 * second held, never below 0.01.
 */
using Godot;

[GlobalClass]
public partial class RepeatingInputManager : Node
{
    private float _uiTimerDown;
    private float _uiTimerLeft;
    private float _uiTimerRight;
    private float _uiTimerUp;
    /// <summary>
    /// Shared by all four directions: a press in any direction resets it, and each held direction
    /// lowers it again in the same frame.
    /// </summary>
    private float _uiTimerDelayCurrent;
    private float _uiTimerDelay = 0.1f;
    private float _uiTimerDelayMin = 0.01f;
    private float _uiTimerDelayReduction = 0.02f;
    private float _uiTimerInitialDelay = 0.4f;

    public override void _Process(double delta)
    {
        base._Process(delta);
        HandleRepeatingInput(InputActions.UiLeft, Side.Left, true, -1, ref _uiTimerLeft, (float)delta);
        HandleRepeatingInput(InputActions.UiRight, Side.Right, true, 1, ref _uiTimerRight, (float)delta);
        // Up and down pass allowSlider false, so a focused slider still passes focus to its
        // neighbour vertically.
        HandleRepeatingInput(InputActions.UiUp, Side.Top, false, 0, ref _uiTimerUp, (float)delta);
        HandleRepeatingInput(InputActions.UiDown, Side.Bottom, false, 0, ref _uiTimerDown, (float)delta);
    }

    private void HandleRepeatingInput(StringName input, Side side, bool allowSlider, float direction, ref float timer, float delta)
    {
        if (Input.IsActionJustPressed(input))
        {
            timer = _uiTimerInitialDelay;
            _uiTimerDelayCurrent = _uiTimerDelay;
        }
        if (Input.IsActionPressed(input))
        {
            timer -= delta;
            _uiTimerDelayCurrent -= _uiTimerDelayReduction * delta;
            _uiTimerDelayCurrent = Mathf.Max(_uiTimerDelayCurrent, _uiTimerDelayMin);
            if (timer <= 0)
            {
                // Example: held from the press, the first step fires after 0.4 s, when the
                // interval has fallen to 0.092 s.
                timer = _uiTimerDelayCurrent;
                var target = GetViewport().GuiGetFocusOwner();
                // Nothing happens when the focus owner fails IsValid or has no valid neighbour on
                // that side.
                if (target.IsValid())
                {
                    if (allowSlider && target is SliderUIControl slider)
                    {
                        slider.InjectInput(direction);
                    }
                    else
                    {
                        var neighbor = target.FindValidFocusNeighbor(side);
                        if (neighbor.IsValid())
                        {
                            neighbor.GrabFocus();
                        }
                    }
                }
            }
        }
    }
}
