/*
 * Displays speedrun elapsed time as an on-screen clock. The instance registers itself as a static
 * singleton when ready and starts hidden. Callers toggle the root with Show and pass a millisecond
 * count to SetTime, which formats it through FormatHhMmSsFff.
 */
using Godot;

[GlobalClass]
public partial class SpeedrunUIController : Control {
    public static SpeedrunUIController Instance;

    [Export] public Control Root;
    [Export] public Label Text;

    public override void _Ready() {
        base._Ready();
        Instance = this;
        Show(false);
    }

    public void Show(bool show) {
        Root.Visible = show;
    }

    public void SetTime(ulong ms) {
        Text.Text = FormatHhMmSsFff(ms);
    }

    /// <summary>
    /// Splits the total into fixed-width fields, for example 3723004 ms gives 4 ms, 3723 s (3 s),
    /// 62 min (2 min) and 1 h, producing "01:02:03.004".
    /// </summary>
    public static string FormatHhMmSsFff(ulong totalMs) {
        var ms = (int)(totalMs % 1000);           // 0..999
        ulong totalSeconds = totalMs / 1000;
        var ss = (int)(totalSeconds % 60);        // 0..59
        ulong totalMinutes = totalSeconds / 60;
        var mm = (int)(totalMinutes % 60);        // 0..59
        // Hours wrap at 100, so 100 hours or more shows only the last two digits.
        var hh = (int)((totalMinutes / 60) % 100); // 0..99

        // Fills exactly 12 characters in place, passing the fields as tuple state so the static
        // lambda needs no closure.
        return string.Create(12, (hh, mm, ss, ms), static (span, v) => {
            span[0] = (char)('0' + v.hh / 10);
            span[1] = (char)('0' + v.hh % 10);
            span[2] = ':';
            span[3] = (char)('0' + v.mm / 10);
            span[4] = (char)('0' + v.mm % 10);
            span[5] = ':';
            span[6] = (char)('0' + v.ss / 10);
            span[7] = (char)('0' + v.ss % 10);
            span[8] = '.';
            span[9] = (char)('0' + v.ms / 100);
            span[10] = (char)('0' + (v.ms / 10) % 10);
            span[11] = (char)('0' + v.ms % 10);
        });
    }
}
