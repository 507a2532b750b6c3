/*
 * Sort direction; each member's Description attribute holds its lowercase text, "asc" or "desc".
 */
using System.ComponentModel;

namespace JaldaTra.Shared;

public enum OrderBy
{
    [Description("asc")]
    Asc = 0,
    [Description("desc")]
    Desc = 1,
}
