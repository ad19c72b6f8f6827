/// <summary>
/// Load result codes: general outcomes at zero to two, and GDK storage failures from 100.
/// </summary>
public enum SaveDataLoadResult : int 
{
	Success                           = 0,
	DataDoesNotExist                  = 1,
	GenericError                      = 2,
	
	GDKCreateConnectedStorageFailed   = 100,
	GDKReadFromStorageFailed          = 101,
}
