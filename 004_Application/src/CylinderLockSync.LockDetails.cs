/*
 * Builds the text report entries for one lock. AddLockDetails writes a delete entry listing the
 * lock's current details. AddLockChanges writes an edit entry listing only the fields that differ
 * from an earlier state, each as a pair of new and old values. Both methods append to the given
 * TextBlock and both throw before adding anything if S50DeviceInformation is null. Each entry's
 * heading combines the placement code and name through LockNameMapper and is followed by the type
 * in brackets.
 */
using System;
using JaldaTra.Shared;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Application.Common;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Premises;
using JaldaTra.Application;

public partial class CylinderLockSync : ScheduleMatcher<ManageDevicesRouteParameters>
{
	/// <summary>
	/// Each value goes in the second slot of AddLabeledText with the first slot left empty.
	/// AddLockChanges uses that second slot for old values.
	/// </summary>
	private static void AddLockDetails(TextBlock textBlock, DeviceInformation currentState)
	{
		if (currentState.S50DeviceInformation is null)
		{
			throw new ArgumentNullException("S50DeviceInformation");
		}

		var item = textBlock.AddItem(LockNameMapper.MapPlacementCodeAndNameToString(currentState.S50DeviceInformation.Primary, currentState.Name) ?? string.Empty, TaskType.Delete, null, null, true, false, true, false, true);

		// Any device type other than S50 is labelled Hybrid.
		var typeString = currentState.DeviceType == DeviceType.S50 ? SharedStrings.S50Lock : SharedStrings.Hybrid;
		item.AddStyledRun(new StyledText("(" + typeString + ")", null, null, null));

		// The placement code row appears only when Primary is non-empty. The name, premises, type
		// and status rows are always added.
		if (!string.IsNullOrEmpty(currentState.S50DeviceInformation.Primary))
		{
			item.AddTextItem(SharedStrings.PlacementCode, null, null, true, false, false).AddLabeledText(string.Empty, currentState.S50DeviceInformation?.Primary ?? string.Empty, null);
		}

		item.AddTextItem(SharedStrings.Name, null, null, true, false, false).AddLabeledText(string.Empty, currentState.Name, null);

		item.AddTextItem(SharedStrings.Premises, null, null, true, false, false).AddLabeledText(string.Empty, currentState.PremiseName ?? string.Empty, currentState.PremiseIcon);
		item.AddTextItem(SharedStrings.Type, null, null, true, false, false).AddLabeledText(string.Empty, typeString, null);

		// A product code made only of whitespace gets no row.
		if (!string.IsNullOrWhiteSpace(currentState.ProductCode))
		{
			item.AddTextItem(SharedStrings.ProductCode, null, null, true, false, false).AddLabeledText(string.Empty, currentState.ProductCode, null);
		}

		if (currentState.IsCollectAuditTrailsSelected)
		{
			item.AddTextItem(SharedStrings.Features, null, null, true, false, false).AddLabeledText(string.Empty, SharedStrings.CollectAuditTrails, null);
		}

		item.AddTextItem(SharedStrings.Status, null, null, true, false, false).AddLabeledText(string.Empty, currentState.StatusText, null);
	}

	/// <summary>
	/// Each row pairs the current value with the previous one. When previousState is null, every
	/// comparison treats the lock as changed, so most rows appear with empty old values. The
	/// exceptions are premises and key blocking group: their rows are skipped when the current id
	/// is also null.
	/// </summary>
	private static void AddLockChanges(TextBlock textBlock, DeviceInformation currentState, DeviceInformation? previousState)
	{
		if (currentState.S50DeviceInformation is null)
		{
			throw new ArgumentNullException("S50DeviceInformation");
		}

		var item = textBlock.AddItem(LockNameMapper.MapPlacementCodeAndNameToString(currentState.S50DeviceInformation.Primary, currentState.Name) ?? string.Empty, TaskType.Edit, null, null, true, false, true, false, true);

		var typeString = currentState.DeviceType == DeviceType.S50 ? SharedStrings.S50Lock : SharedStrings.Hybrid;
		item.AddStyledRun(new StyledText("(" + typeString + ")", null, null, null));

		var currentType = currentState.DeviceType;
		DeviceType? previousType = previousState?.DeviceType;
		// The nullable previous type is boxed, so a null previous state never equals the current
		// type and the row is added with an empty old label.
		if (!currentType.Equals(previousType))
		{
			var previousTypeString = previousType is null
				? string.Empty
				: previousType == DeviceType.S50 ? SharedStrings.S50Lock : SharedStrings.Hybrid;
			item.AddTextItem(SharedStrings.Type, null, null, true, false, false).AddLabeledText(typeString, previousTypeString, null);
		}

		// Placement codes and the cylinder extension are compared with plain string Equals, which
		// is ordinal. Names use current-culture comparison.
		if (!currentState.S50DeviceInformation.Primary.Equals(previousState?.S50DeviceInformation?.Primary))
		{
			item.AddTextItem(SharedStrings.PlacementCode, null, null, true, false, false).AddLabeledText(currentState.S50DeviceInformation.Primary, previousState?.S50DeviceInformation?.Primary ?? string.Empty, null);
		}

		if (!currentState.Name.Equals(previousState?.Name, StringComparison.CurrentCulture))
		{
			item.AddTextItem(SharedStrings.Name, null, null, true, false, false).AddLabeledText(currentState.Name, previousState?.Name ?? string.Empty, null);
		}

		// Two null premise ids count as equal, so a lock that stays without premises gets no row.
		Guid? premiseId = currentState.PremiseId;
		if (!premiseId.Equals(previousState?.PremiseId))
		{
			item.AddTextItem(SharedStrings.Premises, null, null, true, false, false).AddLabeledText(currentState.PremiseName ?? string.Empty, previousState?.PremiseName ?? string.Empty, currentState.PremiseIcon);
		}

		// Product codes ignore case, so a change from "ab12" to "AB12" adds no row.
		if (!currentState.ProductCode.Equals(previousState?.ProductCode, StringComparison.InvariantCultureIgnoreCase))
		{
			item.AddTextItem(SharedStrings.ProductCode, null, null, true, false, false).AddLabeledText(currentState.ProductCode, previousState?.ProductCode ?? string.Empty, null);
		}

		Guid? blocklistGroupId = currentState.BlocklistGroupId;
		if (!blocklistGroupId.Equals(previousState?.BlocklistGroupId))
		{
			item.AddTextItem(SharedStrings.KeyBlockingGroup, null, null, true, false, false).AddLabeledText(currentState.BlocklistGroupName ?? string.Empty, previousState?.BlocklistGroupName ?? string.Empty, null);
		}

		if (!currentState.TimeZone.Equals(previousState?.TimeZone))
		{
			item.AddTextItem(SharedStrings.TimeZone, null, null, true, false, false).AddLabeledText(currentState.TimeZone, previousState?.TimeZone ?? string.Empty, null);
		}

		// A null previous flag always differs from the current bool. For example, a new lock with
		// audit trails off still gets a Features row.
		bool? previousCollectingAuditTrails = previousState?.IsCollectAuditTrailsSelected;
		if (previousCollectingAuditTrails != currentState.IsCollectAuditTrailsSelected)
		{
			var fieldSection = item.AddTextItem(SharedStrings.Features, null, null, true, false, false);

			// Turning the feature on puts its label in the new-value slot, and turning it off puts
			// it in the old-value slot.
			if (currentState.IsCollectAuditTrailsSelected)
			{
				fieldSection.AddLabeledText(SharedStrings.CollectAuditTrails, string.Empty, null);
			}
			else
			{
				fieldSection.AddLabeledText(string.Empty, SharedStrings.CollectAuditTrails, null);
			}
		}

		// The Secondary value is listed under the cylinder extension label.
		if (!currentState.S50DeviceInformation.Secondary.Equals(previousState?.S50DeviceInformation?.Secondary))
		{
			item.AddTextItem(SharedStrings.CylinderExtension, null, null, true, false, false).AddLabeledText(currentState.S50DeviceInformation.Secondary, previousState?.S50DeviceInformation?.Secondary ?? string.Empty, null);
		}
	}
}
