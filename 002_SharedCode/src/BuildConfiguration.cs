/*
 * The three build configurations a build report can record.
 */
namespace SharedCode
{
    public enum BuildConfiguration
    {
        Debug,
        Release,
        Shipping,
    }
}
