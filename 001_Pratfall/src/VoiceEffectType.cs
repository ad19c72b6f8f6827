/*
 * Serializable voice effect choice Normal, High or Low, numbered zero to two.
 */
using System;

[Serializable]
public enum VoiceEffectType : int
{
	Normal = 0,
	High   = 1,
	Low    = 2,
}
