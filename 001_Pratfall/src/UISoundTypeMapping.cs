/*
 * Pairs a UI sound type with its audio stream and a 0–1 linear volume.
 */
using Godot;

[GlobalClass]
public partial class UISoundTypeMapping : Resource
{
    [Export] public UISoundType SoundType;
    [Export(PropertyHint.Range, "0,1")] public float Volume = 1.0f;
    [Export] public AudioStream AudioStream;
}
