/// <summary>
/// Scene load mode: Single at zero and Additive at one.
/// </summary>
public enum SceneLoadMode 
{
	Single   = 0,
	Additive = 1,
}
