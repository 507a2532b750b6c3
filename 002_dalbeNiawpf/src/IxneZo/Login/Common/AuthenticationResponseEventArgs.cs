/*
 * Immutable wrapper that takes one AuthenticationResponse in its constructor and returns it
 * through GetResponse by way of a private property.
 */
using JaldaTra.Domain.Identity;

namespace dalbeNia.wpf.IxneZo.Login.Common;

public class AuthenticationResponseEventArgs
{
    private readonly AuthenticationResponse response;

    public AuthenticationResponseEventArgs(AuthenticationResponse signupResponse) => response = signupResponse;

    private AuthenticationResponse Response => response;

    public AuthenticationResponse GetResponse() => Response;
}
