/*
 * Units for order quantities; each Description attribute holds the unit's code.
 */
using System.ComponentModel;

namespace JaldaTra.Infrastructure.Orders;

public enum QuantityUnit
{
    [Description("STK")]
    Pieces
}
