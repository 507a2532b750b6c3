using System;

namespace JaldaTra.Shared.Locks;

[Flags]
public enum AccessType
{
    Key      = 0,
    Calendar = 1,
    Code     = 2,
    Remote   = 3,

    Unknown = 4
}
