/*
 * Immutable record of a customer system, holding its Guid id, name and region, which are set once
 * in the constructor.
 */
using System;

public class CustomerSite
{
    public CustomerSite(Guid customerSystemId, string customerSystemName, string region)
    {
        CustomerSystemId = customerSystemId;
        CustomerSystemName = customerSystemName;
        Region = region;
    }

    public Guid CustomerSystemId { get; }

    public string CustomerSystemName { get; }

    public string Region { get; }
}
