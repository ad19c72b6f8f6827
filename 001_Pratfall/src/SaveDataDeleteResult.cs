/// <summary>
/// Delete result codes: general outcomes at zero to three, and GDK connected-storage failures from
/// 100.
/// </summary>
public enum SaveDataDeleteResult : int 
{
	Success                           = 0,
	NoData                            = 1,
	GenericError                      = 2,
	UserNotSignedIn                   = 3,
	
	GDKCreateConnectedStorageFailed   = 100,
	GDKDeleteFromStorageFailed        = 101,
}
