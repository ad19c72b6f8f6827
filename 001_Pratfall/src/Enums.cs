/// <summary>
/// Result codes for deleting, reading, loading and saving data, plus a per-packet size record.
/// Codes from 100 up name a failing GDK connected-storage step, and the lower codes cover general
/// outcomes.
/// </summary>
public enum DeleteDataResult
{
    Success,
    NoData,
    GenericError,
    UserNotSignedIn,
    NotInitialized,
    GDKCreateConnectedStorageFailed = 100, // 0x00000064
    GDKDeleteFromStorageFailed = 101, // 0x00000065
}

public enum GetDataResult
{
    Success,
    GenericError,
    NotInitialized,
}

public enum LoadDataResult
{
    Success,
    DataDoesNotExist,
    GenericError,
    CorruptedFile,
    UserNotSignedIn,
    NotInitialized,
    NoSpace,
    InvalidLoadMode,
    GDKCreateConnectedStorageFailed = 100, // 0x00000064
    GDKReadFromStorageFailed = 101, // 0x00000065
}

/// <summary>
/// One entry per tracked packet; inbound entries leave SendOption at its default value.
/// </summary>
public struct NetworkMessageSizeStat
{
    public NetworkTrafficType TrafficType;
    public double Timestamp;
    public NetworkMessageId MessageId;
    public int PacketSize;
    public NetworkMessageSendOption SendOption;
}

public enum SaveDataResult
{
    Success,
    /// <summary>
    /// Value 1 is skipped, so codes 2 to 6 equal the same-named LoadDataResult members.
    /// </summary>
    GenericError = 2,
    CorruptedFile = 3,
    UserNotSignedIn = 4,
    NotInitialized = 5,
    NoSpace = 6,
    GDKCreateConnectedStorageFailed = 100, // 0x00000064
    GDKWriteToStorageFailed = 101, // 0x00000065
    GDKInvalidMetaData = 102, // 0x00000066
}
