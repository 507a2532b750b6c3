/// <summary>
/// What the main view shows of the current session; implemented by SystemCatalog from the customer
/// system chosen at sign-in.
/// </summary>
public interface ISessionInformation
{
    /// <summary>
    /// The name of the selected customer system, or an empty string when none is selected.
    /// </summary>
    string GetCustomerSystemName();
}
