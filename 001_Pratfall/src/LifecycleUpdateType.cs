/*
 * Bit flags for update phases; All combines Update and PhysicUpdate into 3.
 */
using System;

[Flags]
public enum LifecycleUpdateType
{
	None         = 0,
	Update       = 1 << 0,
	PhysicUpdate = 1 << 1,
	All          = Update | PhysicUpdate,
}
