/*
 * Describes a request for a page of devices tied to one blocklist, adding the blocklist id to the
 * inherited pagination parameters.
 */
using System;

using JaldaTra.Domain.Common;

namespace JaldaTra.Domain.Locks.Device.Get;

public class DevicesWithBlocklistQueryParameters : PaginationQueryParameters
{
    public Guid BlocklistId { get; set; }

    public override string ToString()
    {
        ParametersParser _parameters = new ParametersParser();
        // The inherited pagination text is added before the blocklist id.
        _parameters.AddParameter(base.ToString());
        _parameters.AddParameter("BlocklistId", BlocklistId.ToString());
        return _parameters.GetParameter();
    }
}
