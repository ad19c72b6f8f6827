/*
 * Serializable window mode Fullscreen, Borderless or Window, numbered zero to two.
 */
using System;

[Serializable]
public enum WindowMode
{
	Fullscreen = 0,
	Borderless = 1,
	Window     = 2
}
