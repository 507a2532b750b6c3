/*
 * Carries a premise's Guid identity and its name as settable properties, both at default values
 * until assigned.
 */
using System;

namespace JaldaTra.Domain.NetworkModules
{
    public class PremiseDto
    {
        private Guid _id;
        private string _name;

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
