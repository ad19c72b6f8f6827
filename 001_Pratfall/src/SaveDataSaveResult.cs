/// <summary>
/// Save result codes: Success at zero, errors at two and three, and GDK storage failures from 100.
/// </summary>
public enum SaveDataSaveResult : int 
{
	Success                         = 0,
	GenericError                    = 2,
	SerializationFailed             = 3,
	
	GDKCreateConnectedStorageFailed = 100,
	GDKWriteToStorageFailed         = 101,
	GDKInvalidMetaData              = 102,
}
