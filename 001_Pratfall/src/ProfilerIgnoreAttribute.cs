using System;

#if INCLUDE_LOGGING
/// <summary>
/// This attribute indicates that the code should be ignored by the profiler tool.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method)]
public sealed class ProfilerIgnoreAttribute: Attribute { }
#endif
