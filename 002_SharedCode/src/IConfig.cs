/*
 * Shared contract for tool configs: each one carries a file name.
 */
namespace SharedCode
{
    public interface IConfig
    {
        string FileName { get; set; }
    }
}
