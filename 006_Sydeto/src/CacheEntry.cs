/// <summary>
/// The status of the lock a PageLoader is connected to (PageLoader.ReadEntry), as the backend
/// holds it.
/// </summary>
public class CacheEntry
{
    public readonly int Code;
    public readonly int ReadTimeout;
    public readonly bool IsReady;
    public readonly bool IsRunning;
    public readonly bool IsValid;
    public readonly int Retries;
    public readonly bool IsAcknowledged;

    public CacheEntry(int code, int readTimeout, bool isReady, bool isRunning, bool isValid, int retries, bool isAcknowledged)
    {
        Code = code;
        ReadTimeout = readTimeout;
        IsReady = isReady;
        IsRunning = isRunning;
        IsValid = isValid;
        Retries = retries;
        IsAcknowledged = isAcknowledged;
    }
}
