/*
 * Task queue update mode: Job or Call, numbered from zero.
 */
using System.Collections.Concurrent;
using Godot;

public enum TaskQueueUpdateMode
{
	Job,
	Call
};
