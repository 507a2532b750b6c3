/*
 * Holds the loaded customer sites, the chosen site id and the environment, taking one lock for
 * every read and write. SetSelectedItems replaces the sites and environment together, while
 * SetSelectedId sets the id on its own. The name lookup joins the id with the current site list.
 */
using JaldaTra.Application.CustomerSystem;

public class SystemCatalog : ISelectionState, ISessionInformation
{
    private readonly Lock _gate = new();
    private IReadOnlyList<CustomerSite> _systems = [];
    private Guid? _selectedSap;
    private CognitoEnvironment _selectedEnvironment;

    public IReadOnlyList<CustomerSite> GetSelectedItems()
    {
        lock (_gate)
        {
            return _systems;
        }
    }

    public Guid? GetSelectedId()
    {
        lock (_gate)
        {
            return _selectedSap;
        }
    }

    public string GetCustomerSystemName()
    {
        lock (_gate)
        {
            // Returns an empty string when no id is chosen or the id matches no site in the
            // current list.
            return _systems.FirstOrDefault(s => s.CustomerSystemId == _selectedSap)?.CustomerSystemName ?? string.Empty;
        }
    }

    public CognitoEnvironment GetSelectedEnvironment()
    {
        lock (_gate)
        {
            return _selectedEnvironment;
        }
    }

    public void SetSelectedItems(IEnumerable<CustomerSite> systems, CognitoEnvironment environment)
    {
        ArgumentNullException.ThrowIfNull(systems, nameof(systems));

        lock (_gate)
        {
            // Copies the input, so later changes to the caller's sequence don't alter the stored
            // list.
            _systems = systems.ToList();
            _selectedEnvironment = environment;
        }
    }

    public void SetSelectedId(Guid sapId)
    {
        lock (_gate)
        {
            _selectedSap = sapId;
        }
    }

    public void ClearSelection()
    {
        lock (_gate)
        {
            _systems = Array.Empty<CustomerSite>();
            _selectedSap = null;
            _selectedEnvironment = CognitoEnvironment.SapDev;
        }
    }
}
