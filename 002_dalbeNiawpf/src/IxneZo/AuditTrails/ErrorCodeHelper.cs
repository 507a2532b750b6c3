namespace dalbeNia.wpf.IxneZo.AuditTrails;

/// <summary>
/// The project holds no table of audit-trail error texts, so the code is shown as the server
/// sends it; an entry without one shows nothing, which hides the reason line of its properties.
/// </summary>
public class ErrorCodeHelper : IErrorCodeHelper
{
    public string ErrorCodeToString(string? errorCode)
    {
        return string.IsNullOrWhiteSpace(errorCode) ? string.Empty : errorCode.Trim();
    }
}
