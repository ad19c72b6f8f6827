/*
 * Material combine choice A, B, Higher or Smaller, numbered from zero.
 */
using Godot;

public enum NodeCombineMaterialOperation
{
	A,
	B,
	Higher,
	Smaller,
}
