using JaldaTra.Domain.Identity;

namespace JaldaTra.Application.Services.Definitions.Results;

/// <summary>
/// The outcome of IIdentityService.SignInAsync, in the sign-in outcomes the domain already names.
/// Written for IIdentityService, which uses it but did not declare it.
/// </summary>
public sealed record SignInAttemptResult(AuthResult Result);
