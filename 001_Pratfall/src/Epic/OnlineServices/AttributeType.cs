/*
 * Within Epic.OnlineServices, tags an attribute value as boolean, Int64, double or string.
 */
namespace Epic.OnlineServices
{
	public enum AttributeType : int
	{
		Boolean = 0,
		Int64   = 1,
		Double  = 2,
		String  = 3,
	}
}
