/*
 * Extension methods turn premise snapshots into view models and parent-child node links. Private
 * premises are paired with the role that owns them, and any without such a role are dropped.
 */
using dalbeNia.wpf.IxneZo.Devices;
using dalbeNia.wpf.IxneZo.Premises.PrivatePremises;
using JaldaTra.Application.Roles;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Premises.Mappers;

public static class PremiseMappers
{
    public static PremiseSelectionViewModel ToPremiseSelectionViewModel(this PremiseSnapshot premise, int? deviceCount = null)
    {
        return new PremiseSelectionViewModel(
            premise.Id,
            premise.Name,
            premise.Type.Icon,
            premise.TimeZoneId,
            deviceCount
        );
    }

    public static List<NodeLink> ToNodeLinkList(this List<PremiseSnapshot> premises)
    {
        // Only links whose ParentId equals the premise's own Id are kept, each becoming a NodeLink
        // from the link's NodeId to that premise; other links are ignored.
        return premises
            .SelectMany(s => s.Links.Where(l => l.ParentId == s.Id).Select(l => l.NodeId), (parent, child) => new { Parent = parent, ChildId = child })
            .Select(x => new NodeLink(x.ChildId, x.Parent.Id))
            .ToList();
    }

    public static List<PrivatePremiseViewModel> ToPrivatePremiseViewModelList(
        this List<PremiseSnapshot> premises,
        List<RoleWithDetails> roles
    )
    {
        var privatePremiseViewModelList = new List<PrivatePremiseViewModel>();

        foreach (var premise in premises.Where(x => x.IsPrivate))
        {
            // SingleOrDefault throws if more than one role names this premise.
            var role = roles.SingleOrDefault(x => x.PrivatePremiseId == premise.Id);

            // Skipping here means the result can be shorter than the number of private premises.
            if (role == null)
                continue;

            // The role's own locks become the premise's linked locks.
            privatePremiseViewModelList.Add(new PrivatePremiseViewModel(
                premise.Id,
                premise.Name,
                role,
                premise.Type,
                role.LinkedRoles.Select(x => x.GetUserId()).ToList(),
                role.Locks
                    .Select(x => new LockSummary(x.Id, x.Name, x.PlacementCode, x.PremiseId, x.SerialNumber))
                    .ToList()
            ));
        }

        return privatePremiseViewModelList;
    }
}
