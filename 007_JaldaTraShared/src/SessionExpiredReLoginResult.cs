/*
 * Possible outcomes of re-login after a session expires: log in, log out or cancel.
 */
namespace JaldaTra.Shared;

public enum SessionExpiredReLoginResult
{
    Login,
    Logout,
    Cancel
}
