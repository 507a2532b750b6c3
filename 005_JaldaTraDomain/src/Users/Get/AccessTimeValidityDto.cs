/*
 * Holds an optional validity window as two nullable timestamps, either of which may be unset.
 */
using System;

namespace JaldaTra.Domain.Users.Get
{
    public class AccessTimeValidityDto
    {
        public DateTime? ValidFrom
        {
            get;
            set;
        }

        public DateTime? ValidTo
        {
            get;
            set;
        }
    }
}
