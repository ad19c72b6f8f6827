/*
 * Declares saving and loading an object's state through a Godot string-keyed Variant dictionary.
 */
using Godot;
using Godot.Collections;

public interface IGodotDictSerializable
{
    void WriteToDict(Dictionary<string, Variant> data);
    void ReadFromDict(Dictionary<string, Variant> data);
}
