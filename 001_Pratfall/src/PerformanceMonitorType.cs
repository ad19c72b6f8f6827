/// <summary>
/// A value the debug performance monitor can record. Each member carries the number of Godot's
/// Performance.Monitor of the same name, so a type casts straight to the monitor it reads; saved
/// lists store these numbers, so keep them stable.
/// </summary>
public enum PerformanceMonitorType
{
	TimeFps = (int)Godot.Performance.Monitor.TimeFps,
}
