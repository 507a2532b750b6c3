/*
 * Wraps a single ManagerProperties value in a settable Manager property, which stays null until
 * assigned.
 */
using JaldaTra.Shared;
using JaldaTra.Domain;

namespace JaldaTra.Domain.Premises.Common
{
    public class Tags
    {
        private ManagerProperties manager;

        public ManagerProperties Manager
        {
            get { return manager; }
            set { manager = value; }
        }
    }
}
