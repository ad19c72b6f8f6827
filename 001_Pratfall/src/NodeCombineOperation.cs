/*
 * Node combine operations Add, Subtract, Multiply, Min and Max, numbered from zero.
 */
using Godot;

public enum NodeCombineOperation
{
	Add,
	Subtract,
	Multiply,
	Min,
	Max
}
