namespace JaldaTra.Application.Services.Definitions.Results;

/// <summary>
/// The outcome of IIdentityService.SignOutAsync. Written for IIdentityService, which uses it but
/// did not declare it.
/// </summary>
public sealed record SignOutResult(bool Succeeded);
