using JaldaTra.Application.CustomerSystem;

public interface ISelectionState
{
    IReadOnlyList<CustomerSite> SelectedItems { get; }
    Guid? SelectedId { get; }
    CognitoEnvironment SelectedEnvironment { get; }
    /// <summary>
    /// Items are set together with their environment in a single call.
    /// </summary>
    void SetSelectedItems(IEnumerable<CustomerSite> items, CognitoEnvironment environment);
    void SetSelectedId(Guid id);
    void ClearSelection();
}
