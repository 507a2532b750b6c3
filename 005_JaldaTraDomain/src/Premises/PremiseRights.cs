/*
 * Decides whether a caller's rights allow editing premises, by checking for one named right.
 */
using System;
using System.Linq;

namespace JaldaTra.Domain.Premises
{
    public static class PremiseRights
    {
        public static bool IsEditingAllowed(params string[] rights)
        {
            // Matching is exact and case-sensitive, so an empty rights array yields false.
            return rights.Contains("ManagePremises");
        }
    }
}
