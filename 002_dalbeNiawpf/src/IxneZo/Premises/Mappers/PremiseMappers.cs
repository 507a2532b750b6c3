using dalbeNia.wpf.IxneZo.Devices;
using dalbeNia.wpf.IxneZo.Premises.PrivatePremises;
using JaldaTra.Application.Roles;
using JaldaTra.Presentation;
using JaldaTra.Shared.Extensions;

namespace dalbeNia.wpf.IxneZo.Premises.Mappers;

public static class PremiseMappers
{
    public static PremiseSelectionViewModel ToPremiseSelectionViewModel(this PremiseDto premise, int? deviceCount = null)
    {
        return new PremiseSelectionViewModel(
            premise.Id,
            premise.TenantId,
            premise.Icon.ToPremiseIcon(),
            premise.Name,
            deviceCount
        );
    }

    public static List<NodeLink> ToNodeLinkList(this List<PremiseDto> premises)
    {
        // Each child id gives one link, built child first and parent second. A premise with no
        // child ids adds none, and a repeated child id adds a repeated link.
        return premises
            .SelectMany(s => s.ChildIds, (parent, child) => new { Parent = parent, ChildId = child })
            .Select(x => new NodeLink(x.ChildId, x.Parent.Id))
            .ToList();
    }

    public static List<PrivatePremiseViewModel> ToPrivatePremiseViewModelList(
        this List<PremiseDto> premises,
        List<RoleWithDetails> roles
    )
    {
        var privatePremiseViewModelList = new List<PrivatePremiseViewModel>();

        foreach (var premise in premises.Where(x => x.IsPrivatePremise()))
        {
            // SingleOrDefault throws when two roles share this premise id. A private premise with
            // no role is left out of the result.
            var role = roles.SingleOrDefault(x => x.PremiseId == premise.Id);

            if (role == null)
                continue;

            // The log cast needs each PrivatePremiseLogViewModel to be a RoleLog, or ToList throws
            // InvalidCastException.
            privatePremiseViewModelList.Add(new PrivatePremiseViewModel(
                premise.Id,
                premise.TenantId,
                role,
                premise.Icon,
                role.DeviceIds.Select(x => x.DeviceId).ToList(),
                role.Logs
                    .Select(x => new PrivatePremiseLogViewModel(x.Id, x.Name, x.Timestamp, x.LogType, x.Description))
                    .Cast<RoleLog>()
                    .ToList()
            ));
        }

        return privatePremiseViewModelList;
    }
}
