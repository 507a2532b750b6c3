using dalbeNia.wpf.IxneZo.Common.Controls.GenericDataGridObjectTypes;

namespace dalbeNia.wpf.IxneZo.Common;

/// <summary>
/// Builds the premises cell of a grid row. Written for AdministratorRolesPageViewModel, which
/// uses it, and IoCConfig, which registers it; neither declared it.
/// </summary>
public class PremisesHelper
{
    /// <summary>
    /// The number of premises the row covers, as text without an icon.
    /// </summary>
    public IconAndText GetPremiseIconAndText(List<Guid> premiseIds)
    {
        return new IconAndText(null!, premiseIds.Count.ToString());
    }
}
