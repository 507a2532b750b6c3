namespace dalbeNia.wpf.IxneZo.AuditTrails;

/// <summary>
/// Turns the error code of an audit-trail entry into the text shown in its row and properties.
/// </summary>
public interface IErrorCodeHelper
{
    string ErrorCodeToString(string? errorCode);
}
