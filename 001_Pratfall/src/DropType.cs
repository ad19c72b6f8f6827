/// <summary>
/// Int-backed drop kind: Normal, Advantage or Disadvantage, numbered zero to two.
/// </summary>
public enum DropType : int 
{
	Normal        = 0,
	Advantage     = 1,
	Disadvantage = 2,
}
