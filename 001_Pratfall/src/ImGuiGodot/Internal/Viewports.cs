/*
 * Connects ImGui's multi-viewport platform callbacks to Godot windows. InitPlatformInterface
 * writes native function pointers for static delegate fields into ImGui's platform IO, so ImGui
 * can call back into C#. Apart from the create callback, each handler recovers a GodotImGuiWindow
 * from the GCHandle stored in the viewport's PlatformUserData and forwards the call to it. The
 * constructor registers these callbacks and then calls UpdateMonitors. SetMainWindow then wraps
 * ImGui's main viewport around an existing Godot window.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using System.Runtime.InteropServices;
using Godot;
using ImGuiGodot;
using ImGuiNET;
using static ImGuiGodot.Internal.Monitors;
using Vector2 = System.Numerics.Vector2;

namespace ImGuiGodot.Internal;

// extension methods for Viewports
internal static class ViewportsExts
{
	/// <summary>
	/// Widens a Godot integer vector to System.Numerics floats, e.g. (1920, 1080) becomes (1920f,
	/// 1080f).
	/// </summary>
	internal static Vector2 ToImVec2(this Vector2I v) => new(v.X, v.Y);
	/// <summary>
	/// The (int) casts truncate toward zero, so (10.7, -3.9) becomes (10, -3).
	/// </summary>
	internal static Vector2I ToVector2I(this Vector2 v) => new((int)v.X, (int)v.Y);
}

// ImGui Viewports & platform interfacing
internal sealed partial class Viewports
{
	// 2.1. Get Platform Interface and source Platform_* handlers from it:

	private static unsafe void InitPlatformInterface()
	{
		// The pointers come from the static readonly delegate fields below, and those fields keep
		// the delegates alive while native code holds their pointers.
		unsafe
		{
			// NativePtr exposes the raw platform IO struct, so each callback slot can be assigned
			// directly.
			var io_ptr = ImGui.GetPlatformIO().NativePtr;
			io_ptr->Platform_CreateWindow = Marshal.GetFunctionPointerForDelegate(_createWindow);
			io_ptr->Platform_DestroyWindow = Marshal.GetFunctionPointerForDelegate(_destroyWindow);
			io_ptr->Platform_ShowWindow = Marshal.GetFunctionPointerForDelegate(_showWindow);
			io_ptr->Platform_SetWindowPos = Marshal.GetFunctionPointerForDelegate(_setWindowPos);
			io_ptr->Platform_SetWindowSize = Marshal.GetFunctionPointerForDelegate(_setWindowSize);
			io_ptr->Platform_SetWindowFocus = Marshal.GetFunctionPointerForDelegate(_setWindowFocus);
			io_ptr->Platform_GetWindowFocus = Marshal.GetFunctionPointerForDelegate(_getWindowFocus);
			io_ptr->Platform_GetWindowMinimized = Marshal.GetFunctionPointerForDelegate(_getWindowMinimized);
			io_ptr->Platform_SetWindowTitle = Marshal.GetFunctionPointerForDelegate(_setWindowTitle);

			// cimgui doesn't provide setters for get window functions so here's a DllImport...
			// note: input data must remain valid after this function!
			[DllImport("cimgui", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
			static extern void ImGuiPlatformIO_Set_Platform_GetWindowPos(ImGuiPlatformIO* platform_io, nint funcPtr);
			// Because the delegate has an out parameter, the native side passes a pointer, and the
			// handler writes the position through it.
			ImGuiPlatformIO_Set_Platform_GetWindowPos(io_ptr, Marshal.GetFunctionPointerForDelegate(_getWindowPos));
			// ditto below
			[DllImport("cimgui", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
			static extern void ImGuiPlatformIO_Set_Platform_GetWindowSize(ImGuiPlatformIO* platform_io, nint funcPtr);
			// Size uses the same out-pointer pattern as position.
			ImGuiPlatformIO_Set_Platform_GetWindowSize(io_ptr, Marshal.GetFunctionPointerForDelegate(_getWindowSize));
		}
	}

	/// <summary>
	/// Registers the platform callbacks first and then calls UpdateMonitors.
	/// </summary>
	public Viewports()
	{
		InitPlatformInterface();
		UpdateMonitors();
	}

	public void SetMainWindow(Window window, Rid mainSubViewport)
	{
		_mainWindow?.Dispose(); // should never happen
		// Wraps ImGui's main viewport around the given Godot window and the RID of its
		// sub-viewport.
		_mainWindow = new GodotImGuiWindow(ImGui.GetMainViewport(), window, mainSubViewport);
	}

	//---------------------------------------------------------------------------------
	// ImGui -> Godot surface
	//---------------------------------------------------------------------------------

	private GodotImGuiWindow? _mainWindow;

	// 1.1. Create ImGui -> Godot surface

	private static readonly Platform_CreateWindow _createWindow = Godot_CreateWindow;
	/// <summary>
	/// Cdecl matches the native callback convention, and the static field above holds the delegate
	/// so its function pointer stays valid.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl), SuppressMessage("Style", "IDE1006:Naming Styles")]
	private delegate void Platform_CreateWindow(ImGuiViewportPtr vp);
	/// <summary>
	/// The new object is not kept here; later callbacks reach it only through the GCHandle in
	/// vp.PlatformUserData.
	/// </summary>
	static void Godot_CreateWindow(ImGuiViewportPtr vp)
	{
		new GodotImGuiWindow(vp);
	}

	private static readonly Platform_DestroyWindow _destroyWindow = Godot_DestroyWindow;
	[UnmanagedFunctionPointer(CallingConvention.Cdecl), SuppressMessage("Style", "IDE1006:Naming Styles")]
	private delegate void Platform_DestroyWindow(ImGuiViewportPtr vp);
	static void Godot_DestroyWindow(ImGuiViewportPtr vp)
	{
		// Zero means no window is attached, so a second destroy on the same viewport does nothing.
		if (vp.PlatformUserData != 0)
		{
			// PlatformUserData holds a GCHandle as an integer, and Target returns the managed
			// window.
			var window = (GodotImGuiWindow)((GCHandle)vp.PlatformUserData).Target!;
			window.Dispose();
			// Both slots are cleared so later checks see zero instead of a stale handle.
			vp.PlatformUserData = 0;
			vp.RendererUserData = 0;
		}
	}

	private static readonly Platform_ShowWindow _showWindow = Godot_ShowWindow;
	[UnmanagedFunctionPointer(CallingConvention.Cdecl), SuppressMessage("Style", "IDE1006:Naming Styles")]
	private delegate void Platform_ShowWindow(ImGuiViewportPtr vp);
	/// <summary>
	/// Unlike destroy, this has no zero check, so it requires a window to already be attached to
	/// vp.
	/// </summary>
	static void Godot_ShowWindow(ImGuiViewportPtr vp)
	{
		var window = (GodotImGuiWindow)((GCHandle)vp.PlatformUserData).Target!;
		window.ShowWindow();
	}

	private static readonly Platform_SetWindowPos _setWindowPos = Godot_SetWindowPos;
	[UnmanagedFunctionPointer(CallingConvention.Cdecl), SuppressMessage("Style", "IDE1006:Naming Styles")]
	private delegate void Platform_SetWindowPos(ImGuiViewportPtr vp, Vector2 pos);
	/// <summary>
	/// ImGui's float position is truncated to whole pixels, e.g. (100.6, 50.2) becomes (100, 50).
	/// </summary>
	static void Godot_SetWindowPos(ImGuiViewportPtr vp, Vector2 pos)
	{
		var window = (GodotImGuiWindow)((GCHandle)vp.PlatformUserData).Target!;
		window.SetWindowPos(pos.ToVector2I());
	}

	private static readonly Platform_GetWindowPos _getWindowPos = Godot_GetWindowPos;
	[UnmanagedFunctionPointer(CallingConvention.Cdecl), SuppressMessage("Style", "IDE1006:Naming Styles")]
	private delegate void Platform_GetWindowPos(ImGuiViewportPtr vp, out Vector2 pos);
	/// <summary>
	/// The integer pixel position read from the window is widened back to floats for ImGui.
	/// </summary>
	static void Godot_GetWindowPos(ImGuiViewportPtr vp, out Vector2 pos)
	{
		var window = (GodotImGuiWindow)((GCHandle)vp.PlatformUserData).Target!;
		pos = window.GetWindowPos().ToImVec2();
	}

	private static readonly Platform_SetWindowSize _setWindowSize = Godot_SetWindowSize;
	[UnmanagedFunctionPointer(CallingConvention.Cdecl), SuppressMessage("Style", "IDE1006:Naming Styles")]
	private delegate void Platform_SetWindowSize(ImGuiViewportPtr vp, Vector2 pos);
	/// <summary>
	/// The size is truncated as well, e.g. 640.9 x 480.5 becomes 640 x 480.
	/// </summary>
	static void Godot_SetWindowSize(ImGuiViewportPtr vp, Vector2 size)
	{
		var window = (GodotImGuiWindow)((GCHandle)vp.PlatformUserData).Target!;
		window.SetWindowSize(size.ToVector2I());
	}

	private static readonly Platform_GetWindowSize _getWindowSize = Godot_GetWindowSize;
	[UnmanagedFunctionPointer(CallingConvention.Cdecl), SuppressMessage("Style", "IDE1006:Naming Styles")]
	private delegate void Platform_GetWindowSize(ImGuiViewportPtr vp, out Vector2 size);
	/// <summary>
	/// Integer window size is widened to floats and written through the out parameter.
	/// </summary>
	static void Godot_GetWindowSize(ImGuiViewportPtr vp, out Vector2 size)
	{
		var window = (GodotImGuiWindow)((GCHandle)vp.PlatformUserData).Target!;
		size = window.GetWindowSize().ToImVec2();
	}

	private static readonly Platform_SetWindowFocus _setWindowFocus = Godot_SetWindowFocus;
	[UnmanagedFunctionPointer(CallingConvention.Cdecl), SuppressMessage("Style", "IDE1006:Naming Styles")]
	private delegate void Platform_SetWindowFocus(ImGuiViewportPtr vp);
	/// <summary>
	/// Forwards ImGui's request to focus this viewport to its window.
	/// </summary>
	static void Godot_SetWindowFocus(ImGuiViewportPtr vp)
	{
		var window = (GodotImGuiWindow)((GCHandle)vp.PlatformUserData).Target!;
		window.SetWindowFocus();
	}

	private static readonly Platform_GetWindowFocus _getWindowFocus = Godot_GetWindowFocus;
	[UnmanagedFunctionPointer(CallingConvention.Cdecl), SuppressMessage("Style", "IDE1006:Naming Styles")]
	private delegate bool Platform_GetWindowFocus(ImGuiViewportPtr vp);
	/// <summary>
	/// ImGui polls this to learn whether the viewport's window currently has focus.
	/// </summary>
	static bool Godot_GetWindowFocus(ImGuiViewportPtr vp)
	{
		var window = (GodotImGuiWindow)((GCHandle)vp.PlatformUserData).Target!;
		return window.GetWindowFocus();
	}

	private static readonly Platform_GetWindowMinimized _getWindowMinimized = Godot_GetWindowMinimized;
	[UnmanagedFunctionPointer(CallingConvention.Cdecl), SuppressMessage("Style", "IDE1006:Naming Styles")]
	private delegate bool Platform_GetWindowMinimized(ImGuiViewportPtr vp);
	/// <summary>
	/// Reports the window's minimized state to ImGui.
	/// </summary>
	static bool Godot_GetWindowMinimized(ImGuiViewportPtr vp)
	{
		var window = (GodotImGuiWindow)((GCHandle)vp.PlatformUserData).Target!;
		return window.GetWindowMinimized();
	}

	private static readonly Platform_SetWindowTitle _setWindowTitle = Godot_SetWindowTitle;
	[UnmanagedFunctionPointer(CallingConvention.Cdecl), SuppressMessage("Style", "IDE1006:Naming Styles")]
	private delegate void Platform_SetWindowTitle(ImGuiViewportPtr vp, string title);
	/// <summary>
	/// The title arrives marshalled by the delegate signature and is forwarded unchanged.
	/// </summary>
	static void Godot_SetWindowTitle(ImGuiViewportPtr vp, string title)
	{
		var window = (GodotImGuiWindow)((GCHandle)vp.PlatformUserData).Target!;
		window.SetWindowTitle(title);
	}
}
