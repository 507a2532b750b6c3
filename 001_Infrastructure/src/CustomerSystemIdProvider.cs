/*
 * Supplies the shared session state's current session id as the customer system id, reading it on
 * every access.
 */
using System;

public class CustomerSystemIdProvider : GuidFactory
{
    private readonly JaldaTra.Infrastructure.AWS.SessionState sessionState;

    public CustomerSystemIdProvider(JaldaTra.Infrastructure.AWS.SessionState sessionState)
    {
        this.sessionState = sessionState;
    }

    public Guid GetCustomerSystemId => sessionState.SessionId;
}
