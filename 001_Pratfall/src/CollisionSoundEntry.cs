/*
 * Editor resource pairing two gameplay tags with an audio stream.
 */
using Godot;

[GlobalClass]
public partial class CollisionSoundEntry : Resource
{
    [Export] public GameplayTag Tag1;
    [Export] public GameplayTag Tag2;
    [Export] public AudioStream Sound;
}
