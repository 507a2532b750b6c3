/*
 * Builds a change summary between two snapshots of a device that has an online module, for display
 * as nested text items. The static AppendChanges adds one item for the device to a given section.
 * It then adds a labeled child item, showing the latest and the previous value, for each module
 * field and each relay property that differs. Unchanged fields add nothing. PinningModeLabel turns
 * a pinning mode into its localized label. The constructor only stores the two services it
 * receives.
 */
using System;
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Shared;
using JaldaTra.Shared.NetworkModules;
using JaldaTra.Application;

public partial class CylinderLockSync : ScheduleMatcher<ManageDevicesRouteParameters>
{
    private ILockCommandService moduleSource;
    private INetworkModuleClient changeWriter;

    /// <summary>
    /// The attribute excludes this field from serializers that honor NonSerialized, so its value is
    /// not carried through serialization.
    /// </summary>
    [NonSerialized]
    internal string cachedLabel;

    /// <summary>
    /// Stores both dependencies exactly as given, with no null checks, so a null argument only
    /// fails later when the field is used.
    /// </summary>
    public CylinderLockSync(
        ILockCommandService _ModuleSource,
        INetworkModuleClient _ChangeWriter)
    {
        moduleSource = _ModuleSource;
        changeWriter = _ChangeWriter;
    }

    #region Display functions
    /// <summary>
    /// Each of the four named modes maps to its own shared string. Any other value, such as an
    /// integer cast to the enum, throws ArgumentOutOfRangeException instead of returning a fallback
    /// label.
    /// </summary>
    private static string PinningModeLabel(NetworkModulePinningMode mode)
    {
        switch (mode)
        {
            case NetworkModulePinningMode.PublicKeyCheck:
                return SharedStrings.PublicKeyCheck;

            case NetworkModulePinningMode.DomainCheck:
                return SharedStrings.DomainCheck;

            case NetworkModulePinningMode.PublicKeyAndDomainCheck:
                return SharedStrings.PublicKeyAndDomainCheck;

            case NetworkModulePinningMode.None:
                return SharedStrings.PinningModeNone;

            default:
                throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
        }
    }

    /// <summary>
    /// Both snapshots must carry OnlineModuleInformation. If either lacks it, ArgumentNullException
    /// is thrown before anything is added to Section, so a failed call leaves the section
    /// untouched.
    /// </summary>
    private static void AppendChanges(
        TextBlock Section,
        DeviceInformation LatestInformation,
        DeviceInformation PreviousInformation)
    {
        if (LatestInformation.OnlineModuleInformation == null)
            throw new ArgumentNullException("OnlineModuleInformation");

        if (PreviousInformation.OnlineModuleInformation == null)
            throw new ArgumentNullException("OnlineModuleInformation");

        // A null device name becomes an empty header. The positional flags are passed straight
        // through to AddItem.
        TextBlock ModuleElement = Section.AddItem(
            LatestInformation.Name ?? "",
            TaskType.Edit,
            null,
            null,
            true, false, true, false, true);

        // The plural label is chosen only when there is more than one relay. For 0 or 1 relays the
        // singular label is lowercased. For example, 3 relays gives "(online module, 3 relay
        // locks)".
        string RelayLockText = LatestInformation.OnlineModuleInformation.GetItems().Count > 1
            ? SharedStrings.RelayLocks
            : SharedStrings.RelayLock.ToLower();

        ModuleElement.AddStyledRun(new StyledText(
            $"({SharedStrings.OnlineModule}, {LatestInformation.OnlineModuleInformation.GetItems().Count} {RelayLockText})",
            null, null, null));

        // The static string.Equals accepts null on either side, so two null names count as
        // unchanged and add no row.
        if (!string.Equals(LatestInformation.Name, PreviousInformation?.Name))
        {
            ModuleElement.AddTextItem(SharedStrings.Name, null, null, true, false, false)
                .AddLabeledText(
                    LatestInformation.Name,
                    PreviousInformation?.Name ?? string.Empty,
                    null);
        }

        // Each field check follows the same pattern. If the values differ, AddLabeledText receives
        // the latest value first and the previous second, and a null previous value becomes an
        // empty string.
        if (!LatestInformation.PremiseId.Equals(PreviousInformation?.PremiseId))
        {
            ModuleElement.AddTextItem(SharedStrings.Premises, null, null, true, false, false)
                .AddLabeledText(
                    LatestInformation.PremiseName ?? string.Empty,
                    PreviousInformation?.PremiseName ?? string.Empty,
                    LatestInformation.PremiseIcon);
        }

        if (!LatestInformation.BlocklistGroupId.Equals(PreviousInformation?.BlocklistGroupId))
        {
            ModuleElement.AddTextItem(SharedStrings.KeyBlockingGroup, null, null, true, false, false)
                .AddLabeledText(
                    LatestInformation.BlocklistGroupName ?? string.Empty,
                    PreviousInformation?.BlocklistGroupName ?? string.Empty,
                    null);
        }

        if (!LatestInformation.TimeZone.Equals(PreviousInformation?.TimeZone))
        {
            ModuleElement.AddTextItem(SharedStrings.TimeZone, null, null, true, false, false)
                .AddLabeledText(
                    LatestInformation.TimeZone,
                    PreviousInformation?.TimeZone ?? string.Empty,
                    null);
        }

        if (!LatestInformation.OnlineModuleInformation.GetCode().Equals(PreviousInformation?.OnlineModuleInformation?.GetCode()))
        {
            ModuleElement.AddTextItem(SharedStrings.SerialNumber, null, null, true, false, false)
                .AddLabeledText(
                    LatestInformation.OnlineModuleInformation.GetCode(),
                    PreviousInformation?.OnlineModuleInformation?.GetCode() ?? string.Empty,
                    null);
        }

        // The linked-module row is considered only when the product code equals "N502" under a
        // case-insensitive current-culture comparison, so "n502" also qualifies.
        if (string.Compare(LatestInformation.ProductCode, "N502", StringComparison.CurrentCultureIgnoreCase) == 0
            && !LatestInformation.OnlineModuleInformation.GetOwner().Name.Equals(PreviousInformation?.OnlineModuleInformation?.GetOwner().Name))
        {
            ModuleElement.AddTextItem(SharedStrings.LinkedNetworkModule, null, null, true, false, false)
                .AddLabeledText(
                    LatestInformation.OnlineModuleInformation.GetOwner().Name,
                    PreviousInformation?.OnlineModuleInformation?.GetOwner().Name ?? string.Empty,
                    null);
        }

        // GetItems is called again on each pass and for each element access, so the loop sees the
        // list as it stands at that moment.
        for (int i = 0; i < LatestInformation.OnlineModuleInformation.GetItems().Count; i++)
        {
            DeviceRelayKey RelayInfo = LatestInformation.OnlineModuleInformation.GetItems()[i];
            // Relays are paired by position; a relay with no previous counterpart compares against an
            // empty value, and a relay moved to another slot shows as changed in both slots.
            DeviceRelayKey? PreviousRelayInfo = PreviousInformation?.OnlineModuleInformation?.GetItems().ElementAtOrDefault(i);

            // A relay that equals its counterpart gets no heading at all. Otherwise the heading
            // numbers relays from 1, so index 0 is shown as relay lock 1.
            if (RelayInfo.Equals(PreviousRelayInfo))
                continue;

            TextBlock RelayUIElement = ModuleElement.AddTextItem($"{SharedStrings.RelayLock} {i + 1}", null, null, true, false, false);

            if (!RelayInfo.Code.Equals(PreviousRelayInfo?.Code))
            {
                RelayUIElement.AddTextItem(SharedStrings.PlacementCode, null, null, true, false, false)
                    .AddLabeledText(
                        RelayInfo.Code,
                        PreviousRelayInfo?.Code ?? string.Empty,
                        null);
            }
            if (!RelayInfo.Label.Equals(PreviousRelayInfo?.Label))
            {
                RelayUIElement.AddTextItem(SharedStrings.Name, null, null, true, false, false)
                    .AddLabeledText(
                        RelayInfo.Label,
                        PreviousRelayInfo?.Label ?? string.Empty,
                        null);
            }
            if (!RelayInfo.Key.Equals(PreviousRelayInfo?.Key))
            {
                RelayUIElement.AddTextItem(SharedStrings.Premises, null, null, true, false, false)
                    .AddLabeledText(
                        RelayInfo.Note,
                        PreviousRelayInfo?.Note ?? string.Empty,
                        RelayInfo.Icon);
            }
            if (RelayInfo.Id != PreviousRelayInfo?.Id)
            {
                RelayUIElement.AddTextItem(SharedStrings.UnlockDuration, null, null, true, false, false)
                    .AddLabeledText(
                        RelayInfo.Id.ToString(),
                        PreviousRelayInfo?.Id.ToString() ?? string.Empty,
                        null);
            }
            // The feature count text is "1 feature" when forced and "0 features" otherwise. A
            // relay with no previous counterpart counts as not forced on the previous side.
            if (RelayInfo.IsForced != PreviousRelayInfo?.IsForced)
            {
                TextBlock FeaturesElement = RelayUIElement.AddTextItem(SharedStrings.Features, null, null, true, false, false);
                FeaturesElement.AddLabeledText(
                    RelayInfo.IsForced ? $"1 {SharedStrings.Feature.ToLower()}" : $"0 {SharedStrings.Features.ToLower()}",
                    PreviousRelayInfo?.IsForced == true ? $"1 {SharedStrings.Feature.ToLower()}" : $"0 {SharedStrings.Features.ToLower()}",
                    null);

                // AddStrikethroughPair takes the latest text first and the previous text second.
                // The remote-unlock feature therefore appears only on the side where it is on.
                if (RelayInfo.IsForced)
                {
                    FeaturesElement.AddStrikethroughPair(SharedStrings.RelayLockCanBeRemotelyUnlocked, string.Empty);
                }
                else
                {
                    FeaturesElement.AddStrikethroughPair(string.Empty, SharedStrings.RelayLockCanBeRemotelyUnlocked);
                }
            }
        }

        // An audit-trail change uses the same one-sided layout as the relay feature. The feature
        // name appears on the latest side when selected and on the previous side when cleared.
        if (LatestInformation.IsCollectAuditTrailsSelected != PreviousInformation?.IsCollectAuditTrailsSelected)
        {
            TextBlock CollectAuditTrailsBuilder = ModuleElement.AddTextItem(SharedStrings.Features, null, null, true, false, false);
            if (LatestInformation.IsCollectAuditTrailsSelected)
            {
                CollectAuditTrailsBuilder.AddLabeledText(SharedStrings.CollectAuditTrails, string.Empty, null);
            }
            else
            {
                CollectAuditTrailsBuilder.AddLabeledText(string.Empty, SharedStrings.CollectAuditTrails, null);
            }
        }
    }
    #endregion
}
