/*
 * Byte flags for traffic kinds; Everything is zero, not the union of the other flags.
 */
using System;

[Flags]
public enum NetworkTrafficType : byte
{
	Everything = 0,
	GameData   = 1 << 0,
	VoiceData  = 1 << 1,
}
