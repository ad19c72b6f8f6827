// Stands in for the ImGuiGodot addon's monitor update (Viewports.UpdateMonitors), which no
// registry serves: ImGui's platform monitor list filled from Godot's DisplayServer screens.
using Vector2 = System.Numerics.Vector2;
using Godot;
using ImGuiNET;

namespace ImGuiGodot.Internal;

public static class Monitors
{
    // Same layout as ImGui's ImVector, whose ImGui.NET fields are read-only.
    private struct MonitorVector
    {
        public int Size;
        public int Capacity;
        public nint Data;
    }

    /// <summary>
    /// One ImGuiPlatformMonitor per screen, in screen order. The list lives in ImGui's own memory
    /// (ImGui.MemAlloc), so ImGui frees it when its context goes.
    /// </summary>
    public static unsafe void UpdateMonitors()
    {
        var platformIO = ImGui.GetPlatformIO().NativePtr;
        var vector = (MonitorVector*)&platformIO->Monitors;
        int screenCount = DisplayServer.GetScreenCount();

        if (vector->Capacity < screenCount)
        {
            if (vector->Data != 0)
                ImGui.MemFree(vector->Data);
            vector->Data = ImGui.MemAlloc((uint)(sizeof(ImGuiPlatformMonitor) * screenCount));
            vector->Capacity = screenCount;
        }
        vector->Size = screenCount;

        var monitors = (ImGuiPlatformMonitor*)vector->Data;
        for (int i = 0; i < screenCount; i++)
        {
            var position = DisplayServer.ScreenGetPosition(i);
            var size = DisplayServer.ScreenGetSize(i);
            var usable = DisplayServer.ScreenGetUsableRect(i);
            monitors[i].MainPos = new Vector2(position.X, position.Y);
            monitors[i].MainSize = new Vector2(size.X, size.Y);
            monitors[i].WorkPos = new Vector2(usable.Position.X, usable.Position.Y);
            monitors[i].WorkSize = new Vector2(usable.Size.X, usable.Size.Y);
            monitors[i].DpiScale = DisplayServer.ScreenGetScale(i);
        }
    }
}
