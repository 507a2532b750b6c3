/*
 * Software-token check outcomes numbered from 1, so the default 0 is neither Success nor Error.
 */
using JaldaTra.Domain.Common;

namespace JaldaTra.Domain.Identity;

public enum VerifySoftwareTokenStatus
{
    Success=1,
    Error=2,
}
