/*
 * Builds a change summary in a TextBlock by comparing each updated device with the device that
 * matches it in an earlier parameter set. AppendInterfaceChanges is the entry point: it makes
 * three passes over current.UpdatedDevices, one per device-kind predicate, and looks up each
 * device's counterpart with FindMatchingInterface. It then hands the pair to AddLockChanges,
 * AppendSettingChanges or AppendChanges, but only when both devices carry the information object
 * that the handler reads. AppendSettingChanges adds one item for a network module, with a child
 * row for each field that changed, each row labelled with the new and old text.
 */
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Shared;
using System.Linq;
using JaldaTra.Application;

public partial class CylinderLockSync : ScheduleMatcher<ManageDevicesRouteParameters>
{
    /// <summary>
    /// Every row pairs the current value with the previous one, using empty text when there is no
    /// previous. With a null previous, each field is compared against null, so any field that has a
    /// current value is listed.
    /// </summary>
    private static void AppendSettingChanges(TextBlock block, DeviceInformation current, DeviceInformation? previous)
    {
        // The later reads of current.NetworkModuleInformation dereference it directly, so a
        // missing module fails here with a named argument instead of partway through building the
        // block.
        if (current.NetworkModuleInformation == null)
        {
            throw new ArgumentNullException("NetworkModuleInformation");
        }

        // The parent item is added before any comparison, so the module's heading appears even
        // when no field differs.
        var moduleItem = block.AddItem(current.Name ?? "", TaskType.Edit, null, null, true, false, true, false, true);
        moduleItem.AddStyledRun(new StyledText("(" + SharedStrings.NetworkModule + ")", null, null, null));

        if (!string.Equals(current.Name, previous?.Name))
        {
            moduleItem.AddTextItem(SharedStrings.Name, null, null, true, false, false).AddLabeledText(current.Name, previous?.Name ?? string.Empty, null);
        }
        if (!current.PremiseId.Equals(previous?.PremiseId))
        {
            moduleItem.AddTextItem(SharedStrings.Premises, null, null, true, false, false).AddLabeledText(current.PremiseName ?? string.Empty, previous?.PremiseName ?? string.Empty, current.PremiseIcon);
        }
        if (!current.TimeZone.Equals(previous?.TimeZone))
        {
            moduleItem.AddTextItem(SharedStrings.TimeZone, null, null, true, false, false).AddLabeledText(current.TimeZone, previous?.TimeZone ?? string.Empty, null);
        }
        if (!current.NetworkModuleInformation.GetName().Equals(previous?.NetworkModuleInformation?.GetName()))
        {
            moduleItem.AddTextItem(SharedStrings.SerialNumber, null, null, true, false, false).AddLabeledText(current.NetworkModuleInformation.GetName(), previous?.NetworkModuleInformation?.GetName() ?? string.Empty, null);
        }
        // Equality uses the full expiry value, but the row shows only ToShortTimeString of each
        // side.
        if (!current.NetworkModuleInformation.GetExpiryDate().Equals(previous?.NetworkModuleInformation?.GetExpiryDate()))
        {
            moduleItem.AddTextItem(SharedStrings.SoftwareUpdateTime, null, null, true, false, false).AddLabeledText(current.NetworkModuleInformation.GetExpiryDate().ToShortTimeString(), previous?.NetworkModuleInformation?.GetExpiryDate().ToShortTimeString() ?? string.Empty, null);
        }
        // The second operand runs only when the first found equal values. A non-null bool can
        // equal the lifted result only if previous and its module exist, so the unguarded access
        // cannot see null there.
        if (current.NetworkModuleInformation.GetIsEnabled() != previous?.NetworkModuleInformation?.GetIsEnabled()
            || current.NetworkModuleInformation.GetIsActive() != previous.NetworkModuleInformation.GetIsActive())
        {
            var networkSettings = moduleItem.AddTextItem(SharedStrings.NetworkSettings, null, null, true, false, false);
            var module = current.NetworkModuleInformation;
            // Address, mask and gateway rows are listed only while GetIsEnabled is false. The DNS
            // rows below depend separately on GetIsActive being false.
            if (module != null && !module.GetIsEnabled())
            {
                // A null current value skips the row, so clearing a field is never reported.
                if (module.GetTag() != null && !module.GetTag().Equals(previous?.NetworkModuleInformation?.GetTag()))
                {
                    networkSettings.AddTextItem(SharedStrings.StaticIpAddress, null, null, true, false, false).AddLabeledText(module.GetTag(), previous?.NetworkModuleInformation?.GetTag() ?? string.Empty, null);
                }
                if (module.GetHost() != null && !module.GetHost().Equals(previous?.NetworkModuleInformation?.GetHost()))
                {
                    networkSettings.AddTextItem(SharedStrings.NetworkMask, null, null, true, false, false).AddLabeledText(module.GetHost(), previous?.NetworkModuleInformation?.GetHost() ?? string.Empty, null);
                }
                if (module.GetAddress() != null && !module.GetAddress().Equals(previous?.NetworkModuleInformation?.GetAddress()))
                {
                    networkSettings.AddTextItem(SharedStrings.DefaultGateway, null, null, true, false, false).AddLabeledText(module.GetAddress(), previous?.NetworkModuleInformation?.GetAddress() ?? string.Empty, null);
                }
            }
            if (!module.GetIsActive())
            {
                if (module.GetUrl() != null && !module.GetUrl().Equals(previous?.NetworkModuleInformation?.GetUrl()))
                {
                    networkSettings.AddTextItem(SharedStrings.PreferredDnsServer, null, null, true, false, false).AddLabeledText(module.GetUrl(), previous?.NetworkModuleInformation?.GetUrl() ?? string.Empty, null);
                }
                if (module.GetCategory() != null && !module.GetCategory().Equals(previous?.NetworkModuleInformation?.GetCategory()))
                {
                    networkSettings.AddTextItem(SharedStrings.SecondaryDnsServer, null, null, true, false, false).AddLabeledText(module.GetCategory(), previous?.NetworkModuleInformation?.GetCategory() ?? string.Empty, null);
                }
            }
        }

        // Without a previous module there is nothing to compare for certification. The method
        // stops here, and the certification heading is added only for devices that already had a
        // module.
        if (previous?.NetworkModuleInformation == null)
        {
            return;
        }

        var certification = moduleItem.AddTextItem(SharedStrings.ServerCertificationSettings, null, null, true, false, false);
        // The pinning mode is shown through PinningModeLabel on both sides rather than as raw
        // values.
        if (current.NetworkModuleInformation.GetPinningMode() != previous.NetworkModuleInformation.GetPinningMode())
        {
            certification.AddLabeledText(PinningModeLabel(current.NetworkModuleInformation.GetPinningMode()), PinningModeLabel(previous.NetworkModuleInformation.GetPinningMode()), null);
        }
        if (current.NetworkModuleInformation.GetLabel() != null && !current.NetworkModuleInformation.GetLabel().Equals(previous.NetworkModuleInformation.GetLabel()))
        {
            certification.AddTextItem(SharedStrings.PublicKey, null, null, true, false, false).AddLabeledText(current.NetworkModuleInformation.GetLabel(), previous.NetworkModuleInformation.GetLabel() ?? string.Empty, null);
        }
    }

    /// <summary>
    /// Output order follows the three passes: input devices, then unspecified devices, then
    /// type-three devices. Within each pass, devices keep the order of current.UpdatedDevices.
    /// </summary>
    private static void AppendInterfaceChanges(ManageDevicesRouteParameters current, ManageDevicesRouteParameters previous, TextBlock block)
    {
        foreach (var device in current.UpdatedDevices.Where(DelegateCache.Instance.IsInputDeviceType))
        {
            // A null match means the device has no counterpart in previous, and it is left out of
            // the summary.
            var match = FindMatchingInterface(previous, device);
            if (match != null && device.S50DeviceInformation != null && match.S50DeviceInformation != null)
            {
                AddLockChanges(block, device, match);
            }
        }

        foreach (var device in current.UpdatedDevices.Where(DelegateCache.Instance.IsUnspecifiedDevice))
        {
            var match = FindMatchingInterface(previous, device);
            // Checking both modules here keeps AppendSettingChanges from throwing. Because match
            // is non-null, that method always gets a previous device on this path.
            if (match != null && device.NetworkModuleInformation != null && match.NetworkModuleInformation != null)
            {
                AppendSettingChanges(block, device, match);
            }
        }

        foreach (var device in current.UpdatedDevices.Where(DelegateCache.Instance.IsDeviceTypeThree))
        {
            var match = FindMatchingInterface(previous, device);
            if (match != null && device.OnlineModuleInformation != null && match.OnlineModuleInformation != null)
            {
                AppendChanges(block, device, match);
            }
        }
    }

    /// <summary>
    /// SingleOrDefault returns null when no previous device satisfies the matcher and throws
    /// InvalidOperationException when more than one does, so the declared non-nullable return can
    /// still be null.
    /// </summary>
    private static DeviceInformation FindMatchingInterface(ManageDevicesRouteParameters parameters, DeviceInformation device)
    {
        var matcher = new ItemMatcher();
        // Target has to be set before MatchesTarget is passed as the predicate, since each test is
        // made against it.
        matcher.Target = device;
        return parameters.UpdatedDevices.SingleOrDefault(matcher.MatchesTarget);
    }
}
