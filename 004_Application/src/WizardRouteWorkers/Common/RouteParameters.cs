/*
 * Wraps a parameter collection and exposes it only as an enumeration, without its add or remove
 * members.
 */
namespace JaldaTra.Application.WizardRouteWorkers.Common
{
    public class RouteParameters<T>
    {
        readonly IEnumerable<T> _parameters;

        public RouteParameters(ICollection<T> parameters)
        {
            _parameters = parameters;
        }

        public IEnumerable<T> Parameters => _parameters;
    }
}
