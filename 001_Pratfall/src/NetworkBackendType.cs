/// <summary>
/// Lists the network backends; Invalid is pinned at 99, apart from the others.
/// </summary>
public enum NetworkBackendType
{
    Native,
    Eos,
    
    Invalid = 99,
}
