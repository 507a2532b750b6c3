using System;

/// <summary>
/// Hands out the id of the current customer system; implemented by CustomerSystemIdProvider.
/// </summary>
public interface GuidFactory
{
    Guid GetCustomerSystemId { get; }

    Guid l6() => GetCustomerSystemId;
}
