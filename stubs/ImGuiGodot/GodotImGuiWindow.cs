// Stands in for the ImGuiGodot addon's GodotImGuiWindow, which no registry serves: the Godot
// window behind one ImGui viewport, with only the members ImGuiGodot/Internal/Viewports.cs calls.
// Drawing the viewport's ImGui output is the addon renderer's work and is not part of it.
using System;
using System.Runtime.InteropServices;
using Godot;
using ImGuiNET;

namespace ImGuiGodot.Internal;

public sealed class GodotImGuiWindow : IDisposable
{
    private readonly GCHandle _gcHandle;
    private readonly ImGuiViewportPtr _vp;
    private readonly Window _window;
    // Only windows made for secondary viewports are freed with this object; the main one is the
    // game's own.
    private readonly bool _ownsWindow;

    /// <summary>
    /// Wraps the game's main window for the main viewport. mainSubViewport is where the addon
    /// renders the main viewport; the window itself is all this class needs.
    /// </summary>
    public GodotImGuiWindow(ImGuiViewportPtr vp, Window window, Rid mainSubViewport)
    {
        _vp = vp;
        _window = window;
        _gcHandle = GCHandle.Alloc(this);
        _vp.PlatformUserData = (IntPtr)_gcHandle;
    }

    /// <summary>
    /// Opens a hidden Godot window, a child of the main viewport's window, at the viewport's
    /// position and size. The viewport keeps a handle to this object in PlatformUserData.
    /// </summary>
    public GodotImGuiWindow(ImGuiViewportPtr vp)
    {
        _vp = vp;
        _ownsWindow = true;
        _gcHandle = GCHandle.Alloc(this);
        _vp.PlatformUserData = (IntPtr)_gcHandle;

        var flags = vp.Flags;
        _window = new Window
        {
            Visible = false,
            Borderless = (flags & ImGuiViewportFlags.NoDecoration) != 0,
            AlwaysOnTop = (flags & ImGuiViewportFlags.TopMost) != 0,
            Position = new Vector2I((int)vp.Pos.X, (int)vp.Pos.Y),
            Size = new Vector2I((int)vp.Size.X, (int)vp.Size.Y),
        };

        var mainWindow = (GodotImGuiWindow)((GCHandle)ImGui.GetMainViewport().PlatformUserData).Target!;
        mainWindow._window.AddChild(_window);
    }

    public void Dispose()
    {
        if (_ownsWindow && GodotObject.IsInstanceValid(_window))
            _window.QueueFree();
        if (_gcHandle.IsAllocated)
            _gcHandle.Free();
    }

    public void ShowWindow() => _window.Show();

    public void SetWindowPos(Vector2I pos) => _window.Position = pos;

    public Vector2I GetWindowPos() => _window.Position;

    public void SetWindowSize(Vector2I size) => _window.Size = size;

    public Vector2I GetWindowSize() => _window.Size;

    public void SetWindowFocus() => _window.GrabFocus();

    public bool GetWindowFocus() => _window.HasFocus();

    public bool GetWindowMinimized() => _window.Mode == Window.ModeEnum.Minimized;

    public void SetWindowTitle(string title) => _window.Title = title;
}
