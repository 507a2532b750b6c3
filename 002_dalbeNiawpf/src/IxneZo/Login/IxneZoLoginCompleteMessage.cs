namespace dalbeNia.wpf.IxneZo.Login;

/// <summary>
/// Tells the login view model that the steps after sign-in have finished.
/// </summary>
public sealed class IxneZoLoginCompleteMessage
{
}
