using JaldaTra.Infrastructure.AWS;
using System;

public class CustomerSystemIdProvider : GuidFactory
{
    private readonly SessionState sessionState;

    public CustomerSystemIdProvider(SessionState sessionState)
    {
        this.sessionState = sessionState;
    }

    /// <summary>
    /// Reads SessionId on every call, so it follows the current session state.
    /// </summary>
    public Guid GetCustomerSystemId => sessionState.SessionId;
}
