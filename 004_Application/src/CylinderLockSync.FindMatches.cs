/*
 * Builds nested text blocks that describe device changes for a schedule-matching step, and applies
 * those changes in a fixed order. FindMatches opens one shared block on Primary, passes it to
 * three visitor passes and then hands back whatever blocks Primary has pending. Resolve runs
 * removals, then updates, then additions, and returns Secondary. Two static helpers render one
 * network module's settings as a tree of labelled items. The tree built for deletion also lists
 * linked sections, while the tree built for addition stops after the certificate settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Shared;
using JaldaTra.Application;

public partial class CylinderLockSync : ScheduleMatcher<ManageDevicesRouteParameters>
{
    /// <summary>
    /// The second argument is used only by AppendInterfaceChanges, and the other passes see only
    /// the present value.
    /// </summary>
    public override List<TextBlock> FindMatches(ManageDevicesRouteParameters presentValue, ManageDevicesRouteParameters _)
    {
        // All three passes write into this one block, so their output appears under a single
        // Devices heading, in call order.
        var general = Primary.AddBlock(SharedStrings.Devices);
        
        VisitItems(presentValue, general);
        // Runs between the item pass and the child pass, so its entries sit between theirs in the
        // same block.
        AppendInterfaceChanges(presentValue, _, general);
        VisitChildren(presentValue, general);
        
        // The result comes from Primary's pending blocks rather than from the local block, so
        // anything the passes added to Primary directly is returned as well.
        return Primary.TakePendingBlocks();
    }

    /// <summary>
    /// Removal runs first, then update, then addition, and the caller receives Secondary after all
    /// three have run.
    /// </summary>
    public override IItemProvider Resolve(ManageDevicesRouteParameters presentValue, ManageDevicesRouteParameters _)
    {
        RemoveDevices(presentValue);
        UpdateDevices(presentValue);
        AddDevices(presentValue);
        
        return Secondary;
    }
    
    /// <summary>
    /// Renders a device that is being deleted. Each field becomes a child item carrying a labelled
    /// text, with null values turned into empty strings.
    /// </summary>
    private static void AddModuleWithLinks(TextBlock generalHeader, DeviceInformation device, IReadOnlyList<DeviceInformation> linkedDevices)
    {
        // This runs before the null check below, so linked entries are pruned even when the method
        // then throws.
        RemoveMissingEntries(linkedDevices, device);

        // A device without module information cannot be rendered and raises ArgumentNullException
        // before any item is added.
        if (device.NetworkModuleInformation == null)
            throw new ArgumentNullException(nameof(DeviceInformation.NetworkModuleInformation));

        var module = device.NetworkModuleInformation;
        // The item is marked as a Delete task, and a null device name becomes an empty title.
        var generalHeaderSubmenu = generalHeader.AddItem(device.Name ?? "", TaskType.Delete, null, null, true, false, true, false, true);
        generalHeaderSubmenu.AddStyledRun(new StyledText($"({SharedStrings.NetworkModule})", null, null, null));
        // Each field gets a child item with an empty label whose text is the value, unlike
        // AddModuleDetails, which passes the value straight to AddTextItem.
        generalHeaderSubmenu.AddTextItem(SharedStrings.Type, null, null, true, false, false).AddLabeledText(string.Empty, SharedStrings.NetworkModule, null);
        generalHeaderSubmenu.AddTextItem(SharedStrings.ProductCode, null, null, true, false, false).AddLabeledText(string.Empty, device.ProductCode, null);
        generalHeaderSubmenu.AddTextItem(SharedStrings.Name, null, null, true, false, false).AddLabeledText(string.Empty, device.Name, null);
        generalHeaderSubmenu.AddTextItem(SharedStrings.Premises, null, null, true, false, false).AddLabeledText(string.Empty, device.PremiseName ?? string.Empty, device.PremiseIcon);
        generalHeaderSubmenu.AddTextItem(SharedStrings.TimeZone, null, null, true, false, false).AddLabeledText(string.Empty, device.TimeZone, null);
        generalHeaderSubmenu.AddTextItem(SharedStrings.SerialNumber, null, null, true, false, false).AddLabeledText(string.Empty, module.GetName(), null);
        generalHeaderSubmenu.AddTextItem(SharedStrings.SoftwareUpdateTime, null, null, true, false, false).AddLabeledText(string.Empty, module.GetExpiryDate().ToShortTimeString(), null);

        // The Network Settings group appears only if at least one of the two flags is false. Each
        // flag then controls its own subgroup, so both subgroups can appear together.
        if (!module.GetIsEnabled() || !module.GetIsActive())
        {
            var form = generalHeaderSubmenu.AddTextItem(SharedStrings.NetworkSettings, null, null, true, false, false);
            if (!module.GetIsEnabled())
            {
                var dhcp = form.AddTextItem(SharedStrings.DoNotUseDhcp, null, null, true, false, false);
                dhcp.AddTextItem(SharedStrings.StaticIpAddress, null, null, true, false, false).AddLabeledText(string.Empty, module.GetAddress() ?? string.Empty, null);
                dhcp.AddTextItem(SharedStrings.NetworkMask, null, null, true, false, false).AddLabeledText(string.Empty, module.GetHost() ?? string.Empty, null);
                dhcp.AddTextItem(SharedStrings.DefaultGateway, null, null, true, false, false).AddLabeledText(string.Empty, module.GetTag() ?? string.Empty, null);
            }

            if (!module.GetIsActive())
            {
                var dns = form.AddTextItem(SharedStrings.DoNotObtainDnsAutomatically, null, null, true, false, false);
                dns.AddTextItem(SharedStrings.PreferredDnsServer, null, null, true, false, false).AddLabeledText(string.Empty, module.GetUrl() ?? string.Empty, null);
                dns.AddTextItem(SharedStrings.SecondaryDnsServer, null, null, true, false, false).AddLabeledText(string.Empty, module.GetCategory() ?? string.Empty, null);
            }
        }

        var certificate = generalHeaderSubmenu.AddTextItem(SharedStrings.ServerCertificationSettings, null, null, true, false, false);
        // The pinning mode is shown through PinningModeLabel. The public key line is added only
        // when the label is neither null nor empty.
        certificate.AddLabeledText(string.Empty, PinningModeLabel(module.GetPinningMode()), null);
        if (!string.IsNullOrEmpty(module.GetLabel()))
            certificate.AddTextItem(SharedStrings.PublicKey, null, null, true, false, false).AddLabeledText(string.Empty, module.GetLabel() ?? string.Empty, null);

        // With no sections, the tree ends after the certificate settings and no linked-module
        // header is added.
        if (!module.GetSections().Any())
            return;

        // The header text uses the plural format when there is more than one section. For example,
        // three sections give the plural format with 3 filled in, and one section gives the
        // singular format with 1.
        var linkedOnlineModules = generalHeaderSubmenu.AddTextItem(SharedStrings.LinkedOnlineModuleHeader, 
            string.Format(module.GetSections().Count > 1 ? SharedStrings.LinkedOnlineModules : SharedStrings.LinkedOnlineModule, 
                module.GetSections().Count), 
            null, true, false, false);
        foreach (var linkedOnlineModule in module.GetSections())
        {
            var online = linkedOnlineModules.AddItem(linkedOnlineModule.GetPath(),
                TaskType.Delete, null, null, true, false, true, false, false);
            var count = linkedOnlineModule.GetItems().Count;
            // Above one item the plural relay-lock string is used as it stands. Otherwise the
            // singular string is lowercased, and that includes a count of zero.
            var relayLocks = count > 1 ? SharedStrings.RelayLocks : SharedStrings.RelayLock.ToLower();
            online.AddStyledRun(
                new StyledText(
                    $"({SharedStrings.OnlineModule}, {count} {relayLocks})", null, null, null));
        }
    }

    /// <summary>
    /// Renders a device that is being added. It follows AddModuleWithLinks but passes each value as
    /// AddTextItem's second argument without null-coalescing, and it lists no linked sections.
    /// </summary>
    private static void AddModuleDetails(TextBlock formTexts, DeviceInformation device)
    {
        if (device.NetworkModuleInformation == null)
            throw new ArgumentNullException(nameof(DeviceInformation.NetworkModuleInformation));

        var module = device.NetworkModuleInformation;
        // Marked as an Add task, whereas the same item is marked Delete in AddModuleWithLinks.
        var formText = formTexts.AddItem(device.Name ?? "", TaskType.Add, null, null, true, false, true, false, true);
        formText.AddStyledRun(new StyledText($"({SharedStrings.NetworkModule})", null, null, null));
        formText.AddTextItem(SharedStrings.Type, SharedStrings.NetworkModule, null, true, false, false);
        formText.AddTextItem(SharedStrings.ProductCode, device.ProductCode, null, true, false, false);
        formText.AddTextItem(SharedStrings.Name, device.Name, null, true, false, false);
        formText.AddTextItem(SharedStrings.Premises, device.PremiseName, device.PremiseIcon, true, false, false);
        formText.AddTextItem(SharedStrings.TimeZone, device.TimeZone, null, true, false, false);
        formText.AddTextItem(SharedStrings.SerialNumber, module.GetName(), null, true, false, false);
        formText.AddTextItem(SharedStrings.SoftwareUpdateTime, module.GetExpiryDate().ToShortTimeString(), null, true, false, false);

        // Uses the same condition as the deletion view, so both views show identical network
        // subgroups for the same module.
        if (!module.GetIsEnabled() || !module.GetIsActive())
        {
            var form = formText.AddTextItem(SharedStrings.NetworkSettings, null, null, true, false, false);
            if (!module.GetIsEnabled())
            {
                var dhcp = form.AddTextItem(SharedStrings.DoNotUseDhcp, null, null, true, false, false);
                dhcp.AddTextItem(SharedStrings.StaticIpAddress, module.GetAddress(), null, true, false, false);
                dhcp.AddTextItem(SharedStrings.NetworkMask, module.GetHost(), null, true, false, false);
                dhcp.AddTextItem(SharedStrings.DefaultGateway, module.GetTag(), null, true, false, false);
            }

            if (!module.GetIsActive())
            {
                var dns = form.AddTextItem(SharedStrings.DoNotObtainDnsAutomatically, null, null, true, false, false);
                dns.AddTextItem(SharedStrings.PreferredDnsServer, module.GetUrl(), null, true, false, false);
                dns.AddTextItem(SharedStrings.SecondaryDnsServer, module.GetCategory(), null, true, false, false);
            }
        }

        // Here the pinning mode label is the certificate item's own value, not a separate labelled
        // child.
        var certificate = formText.AddTextItem(SharedStrings.ServerCertificationSettings, PinningModeLabel(module.GetPinningMode()), null, true, false, false);
        if (!string.IsNullOrEmpty(module.GetLabel()))
            certificate.AddTextItem(SharedStrings.PublicKey, module.GetLabel(), null, true, false, false);
    }
}
