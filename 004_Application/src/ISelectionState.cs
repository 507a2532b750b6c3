/*
 * Holds the selected CustomerSite list, set together with its CognitoEnvironment, plus a nullable
 * selected id, and can clear the selection.
 */
using JaldaTra.Application.CustomerSystem;

public interface ISelectionState
{
    IReadOnlyList<CustomerSite> GetSelectedItems();
    Guid? GetSelectedId();
    CognitoEnvironment GetSelectedEnvironment();
    void SetSelectedItems(IEnumerable<CustomerSite> items, CognitoEnvironment environment);
    void SetSelectedId(Guid id);
    void ClearSelection();
}
