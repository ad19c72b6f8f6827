using Godot;

[Tool]
[GlobalClass]
public partial class MultimeshBaker : Node
{
}
