/*
 * Turns a PrivatePremisesCollection into a text preview (FindMatches) and into deferred workflows
 * (Resolve). Both read the same three lists: Premises are created, Occupants are updated and
 * Inspections are deleted. FindMatches writes into Primary and drains its pending blocks, while
 * Resolve adds sections to Secondary whose steps run later. Creating a premise flags it and builds
 * a private role with key access to its locks. Updating a premise relinks roles and locks, grants
 * newly linked roles to the users who hold the private role, and ends the periods of removed roles
 * that no other private premise still links.
 */
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Premises;
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Domain.Users.Get;
using JaldaTra.Shared;
using JaldaTra.Shared.Licenses;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Roles;
using JaldaTra.Shared.Users;
using JaldaTra.Application;
using JaldaTra.Application.Licenses;
using UserRoleDto = JaldaTra.Domain.Roles.Get.UserRoleDto;

/// <summary>
/// Builds the preview of the private premises changes and the workflows that apply them.
/// </summary>
/// <param name="premisesProvider">The premises provider.</param>
/// <param name="deviceRepository">The repository of the premise role assignments.</param>
/// <param name="rolesProvider">The roles provider.</param>
/// <param name="resourceStore">The store of the premise roles.</param>
/// <param name="historyService">The service providing the license context.</param>
/// <param name="conflictResolver">The resolver describing added and removed entries.</param>
public class PremiseRoleSync(IPremisesProvider premisesProvider,
	IDeviceRepository deviceRepository,
	IRolesProvider rolesProvider,
	IResourceStore resourceStore,
	IHistoryService historyService,
	IConflictResolver conflictResolver) : ScheduleMatcher<PrivatePremisesCollection> {

	/// <summary>
	/// Describes the private premises that will be created, updated and deleted.
	/// </summary>
	/// <param name="changes">the changed private premises.</param>
	/// <param name="existing">the private premises as they are now.</param>
	/// <returns>the text blocks describing the changes.</returns>
	public override List<TextBlock> FindMatches(PrivatePremisesCollection changes, PrivatePremisesCollection existing) {
		// Every created, updated and deleted premise goes under this one block, in that order,
		// which differs from the delete, create, update order of the workflows in Resolve.
		TextBlock block = Primary.AddBlock(SharedStrings.PrivatePremises);
		foreach (CreatePrivatePremiseInformation information in changes.Premises) {
			AppendCreatedPremise(block, information);
		}

		foreach (PrivatePremiseUpdate update in changes.Occupants) {
			// Stays null when no existing entry matches; the two Append helpers then compare
			// against an empty list.
			ExistingPrivatePremisesInformation? existingInformation = existing.PremiseInformations.FirstOrDefault(info => info.PremiseId == update.Premise.Id);
			// An Edit item is added even when neither roles nor locks changed, leaving it without
			// children.
			TextBlock updateBlock = block.AddItem(update.Premise.Name, TaskType.Edit, null, null, true, false, true, false, false);
			if (HasRoleChanges(update)) {
				AppendRoleChanges(updateBlock, update, existingInformation);
			}

			if (HasLockChanges(update)) {
				AppendLockChanges(updateBlock, update, existingInformation);
			}
		}

		foreach (PremiseSnapshot premise in changes.Inspections) {
			AppendDeletedPremise(block, premise);
		}

		return Primary.TakePendingBlocks();
	}

	/// <summary>
	/// Sets up the workflows that delete, create and update the private premises.
	/// </summary>
	/// <param name="changes">the changed private premises.</param>
	/// <param name="existing">the private premises as they are now.</param>
	/// <returns>the workflows to run.</returns>
	public override IItemProvider Resolve(PrivatePremisesCollection changes, PrivatePremisesCollection existing) {
		// Each lambda captures its own foreach variable, so every deferred step acts on its own
		// premise or update even though it runs after the loop ends.
		Workflow deleteWorkflow = Secondary.AddSection(SharedStrings.DeletePrivatePremises, false, false);
		foreach (PremiseSnapshot premise in changes.Inspections) {
			deleteWorkflow.Add(() => DeletePrivatePremise(premise.Id), 0);
		}

		Workflow createWorkflow = Secondary.AddSection(SharedStrings.CreatePrivatePremises, false, false);
		foreach (CreatePrivatePremiseInformation information in changes.Premises) {
			createWorkflow.Add(() => CreatePrivatePremise(information), 0);
		}

		Workflow updateWorkflow = Secondary.AddSection(SharedStrings.UpdatePrivatePremises, false, false);
		foreach (PrivatePremiseUpdate update in changes.Occupants) {
			updateWorkflow.Add(() => UpdatePrivatePremise(update), 0);
		}

		return Secondary;
	}

	private static bool HasRoleChanges(PrivatePremiseUpdate update) {
		return update.AddedLinkedRoles.Any() || update.DeletedLinkedRoles.Any();
	}

	private static bool HasLockChanges(PrivatePremiseUpdate update) {
		return update.AddedLinkedLocks.Any() || update.DeletedLinkedLocks.Any();
	}

	/// <summary>
	/// With one lock in total, a single Lock line shows its name. Otherwise a summary line shows
	/// the count, with existing locks listed first and then linked ones, all marked Add. For
	/// example, 1 existing and 2 linked locks give "3 Locks" followed by three Add items.
	/// </summary>
	private static void AppendLocks(TextBlock block, List<IIdentifiedItem> linkedLocks, List<IIdentifiedItem> existingLocks) {
		int linkedCount = linkedLocks.Count;
		int existingCount = existingLocks.Count;
		if (linkedCount + existingCount == 1) {
			// The sum is 1, so exactly one list holds one lock, and linkedCount picks which one.
			block.AddTextItem(SharedStrings.Lock, linkedCount == 1 ? linkedLocks.First().Name : existingLocks.First().Name, null, true, false, false);
			return;
		}

		TextBlock locksBlock = block.AddTextItem(SharedStrings.Locks, $"{linkedCount + existingCount} {SharedStrings.Locks}", null, true, false, false);
		foreach (IIdentifiedItem existingLock in existingLocks) {
			locksBlock.AddItem(existingLock.Name, TaskType.Add, null, null, true, false, false, false, false);
		}

		foreach (IIdentifiedItem linkedLock in linkedLocks) {
			locksBlock.AddItem(linkedLock.Name, TaskType.Add, null, null, true, false, false, false, false);
		}
	}

	private static void AppendCreatedPremise(TextBlock block, CreatePrivatePremiseInformation information) {
		TextBlock premiseBlock = block.AddItem(information.Premise.Name, TaskType.Add, null, null, true, false, true, false, false);
		premiseBlock.AddTextItem(SharedStrings.Name, information.Premise.Name, null, true, true, false)
			.AddTextItem(SharedStrings.Type, information.Premise.Type.Name, information.Premise.Type.Icon, true, true, false);
		// The helper is only called when at least one list is non-empty, so a count of zero never
		// reaches it from here.
		if (information.LinkedLocks.Any() || information.ExistingLocks.Any()) {
			AppendLocks(premiseBlock, information.LinkedLocks.ToList(), information.ExistingLocks.ToList());
		}

		// No roles adds nothing, and one role adds a single line. Two or more roles add a
		// lowercased count, such as "3 linked user roles", and then one Add item per role.
		if (!information.LinkedRoles.Any()) {
			return;
		}

		if (information.LinkedRoles.Count() == 1) {
			premiseBlock.AddTextItem(SharedStrings.LinkedUserRole, information.LinkedRoles.First().Name(), null, true, false, false);
			return;
		}

		TextBlock rolesBlock = premiseBlock.AddTextItem(SharedStrings.LinkedUserRoles, $"{information.LinkedRoles.Count()} {SharedStrings.LinkedUserRoles.ToLower()}", null, true, false, false);
		foreach (ResourceKey role in information.LinkedRoles) {
			rolesBlock.AddItem(role.Name(), TaskType.Add, null, null, true, false, false, false, false);
		}
	}

	private static void AppendDeletedPremise(TextBlock block, PremiseSnapshot premise) {
		TextBlock premiseBlock = block.AddItem(premise.Name, TaskType.Delete, null, null, true, false, true, false, false);
		// The deleted premise's name is shown struck through, and its type is shown with its icon
		// under an empty label.
		premiseBlock.AddTextItem(SharedStrings.Name, null, null, true, false, false).AddStyledRun(StyledTextFactory.CreateStrikethrough(premise.Name));
		premiseBlock.AddTextItem(SharedStrings.Type, null, null, true, false, false).AddLabeledText(string.Empty, premise.Type.Name, premise.Type.Icon);
	}

	private void AppendRoleChanges(TextBlock block, PrivatePremiseUpdate update, ExistingPrivatePremisesInformation? existingInformation) {
		// Without an existing entry, the resolver treats the premise as having no linked roles.
		List<ResourceKey> existingRoles = existingInformation?.LinkedRoles.ToList() ?? new List<ResourceKey>();
		conflictResolver.ResolveConflicts<ResourceKey>(block, update.AddedLinkedRoles, update.DeletedLinkedRoles, existingRoles, SharedStrings.LinkedUserRole, SharedStrings.LinkedUserRoles, role => role.Name());
	}

	private void AppendLockChanges(TextBlock block, PrivatePremiseUpdate update, ExistingPrivatePremisesInformation? existingInformation) {
		List<IIdentifiedItem> existingLocks = existingInformation?.LinkedLocks.ToList() ?? new List<IIdentifiedItem>();
		conflictResolver.ResolveConflicts<IIdentifiedItem>(block, update.AddedLinkedLocks, update.DeletedLinkedLocks, existingLocks, SharedStrings.Lock, SharedStrings.Locks, item => item.Name);
	}

	/// <summary>
	/// The steps run one after another, so an exception in one skips those after it. Each step
	/// returns early when the update has no PrivateRoleId.
	/// </summary>
	private async Task UpdatePrivatePremise(PrivatePremiseUpdate update) {
		await UpdateRoleLinks(update);
		await AssignAddedRolesToUsers(update);
		await EndRemovedRoleValidityPeriods(update);
	}

	private async Task CreatePrivatePremise(CreatePrivatePremiseInformation information) {
		// Existing and linked locks are merged into one list, and each lock gets Key access on the
		// new role.
		List<Guid> lockIds = information.ExistingLocks.Select(item => item.Id).Concat(information.LinkedLocks.Select(item => item.Id)).ToList();
		// Type2 is the default when the license context has no customer system type. Only Type2
		// sets CanShareAccess to Allow, and any other type leaves it Unspecified. The other two
		// permissions are always Allow.
		LicenseType licenseType = LicenseType.Type2;
		LicenseContext licenseContext = await historyService.GetUserProfile();
		if (licenseContext.CustomerSystem?.Type != null) {
			licenseType = licenseContext.CustomerSystem.Type.Value;
		}

		PermissionValue permissionValue = licenseType == LicenseType.Type2 ? PermissionValue.Allow : PermissionValue.Unspecified;
		PremiseSnapshot premise = information.Premise;
		await premisesProvider.UpdatePremise(premise.Id, premise.Name, premise.Type.Id, premise.Location, premise.TimeZoneId, true);
		try {
			// The role takes the premise's name, is of type Private with Common access time, and
			// is tied to the premise id.
			PersistedEntity role = await resourceStore.CreateResource(premise.Name, string.Empty, AccessTimeType.Common, RoleType.Private, [premise.Id],
				[],
				[new RolePermission(PermissionType.CanShareAccess, permissionValue, null), new RolePermission(PermissionType.CanRemoveUserDeviceRegistration, PermissionValue.Allow, null), new RolePermission(PermissionType.CanRemoveUserRegistration, PermissionValue.Allow, null)],
				[],
				lockIds.Select(lockId => (lockId, new List<AccessType> { AccessType.Key })).ToList(),
				[],
				[],
				premise.Id,
				null);
			// Link replacement is skipped when no roles are linked, so the new role then starts
			// with none.
			if (information.LinkedRoles.Any()) {
				await rolesProvider.ReplaceRoleLinks(role.Id, information.LinkedRoles.Select(linkedRole => linkedRole.Id()));
			}
		} catch (IxneZoRestException) {
			// Rolls the premise flag set above back to false so a failed role creation or link
			// replacement leaves no half-created premise. Only IxneZoRestException does this,
			// and it is rethrown so the step still fails.
			await premisesProvider.UpdatePremise(premise.Id, premise.Name, premise.Type.Id, premise.Location, premise.TimeZoneId, false);
			throw;
		}
	}

	/// <summary>
	/// The assignment is looked up by premise id. A missing one ends the step quietly. The role is
	/// deleted before the premise flag is cleared, so a failed deletion leaves the flag unchanged.
	/// </summary>
	private async Task DeletePrivatePremise(Guid premiseId) {
		PremiseRoleAssignment? assignment = await deviceRepository.GetDeviceById(premiseId);
		if (assignment == null) {
			return;
		}

		await resourceStore.DeleteResource(assignment.Role.Id);
		await premisesProvider.UpdatePremise(assignment.AssignmentId, assignment.DisplayName, assignment.PremiseType.Id, assignment.NodeLocation, assignment.Description, false);
	}

	private async Task UpdateRoleLinks(PrivatePremiseUpdate update) {
		// Without a private role there is nothing to relink.
		if (update.PrivateRoleId is not { } privateRoleId) {
			return;
		}

		// Both calls send the full current sets, AllAssignedRoleIds and AllLinkedLocks, rather
		// than only the added and deleted entries. Every lock gets Key access with
		// AccessTimeType.None.
		await rolesProvider.ReplaceRoleLinks(privateRoleId, update.AllAssignedRoleIds);
		await resourceStore.UpdateResourceAccess(privateRoleId, [], update.AllLinkedLocks.Select(lockId => (lockId, new List<AccessType> { AccessType.Key })).ToList(), AccessTimeType.None, []);
	}

	private async Task EndRemovedRoleValidityPeriods(PrivatePremiseUpdate update) {
		if (!update.DeletedLinkedRoles.Any() || update.PrivateRoleId is not { } privateRoleId) {
			return;
		}

		// Only users with an active period on this private role are visited, and for each one only
		// their active roles are read.
		List<UserRoleDto> users = (await rolesProvider.GetUsersByRoleId(privateRoleId, new RoleValidityPeriodQueryParameters(ValidityPeriodStatus.Active))).Data;
		foreach (UserRoleDto user in users) {
			List<UsersRolesDto> userRoles = (await rolesProvider.GetRolesByUserId(user.UserId, new RoleValidityPeriodQueryParameters(ValidityPeriodStatus.Active))).Data;
			// Roles linked from the user's other private roles are collected so that a role still
			// reached through another premise is kept. For example, a user holds private roles P
			// (this one) and Q, and role R is removed from P. If Q also links R, R is left alone;
			// otherwise every validity period of R is ended.
			List<LinkedRoleDto> linkedRolesOfOtherPremises = userRoles
				.Where(role => role.Type == RoleType.Private && role.Id != privateRoleId)
				.SelectMany(role => role.LinkedRoles)
				.ToList();
			IEnumerable<UsersRolesDto> unlinkedRoles = userRoles.Where(role =>
				update.DeletedLinkedRoles.Select(deleted => deleted.Id()).Contains(role.Id)
				&& !linkedRolesOfOtherPremises.Select(linked => linked.Id).Contains(role.Id));
			foreach (UsersRolesDto role in unlinkedRoles) {
				foreach (UserRoleValidityPeriodDto period in role.ValidityPeriods) {
					await rolesProvider.EndValidityPeriod(period.Id);
				}
			}
		}
	}

	private async Task AssignAddedRolesToUsers(PrivatePremiseUpdate update) {
		// Nothing is done when no roles were added or there is no private role.
		if (!update.AddedLinkedRoles.Any() || update.PrivateRoleId is not { } privateRoleId) {
			return;
		}

		List<UserRoleDto> users = (await rolesProvider.GetUsersByRoleId(privateRoleId, new RoleValidityPeriodQueryParameters(ValidityPeriodStatus.Active))).Data;
		foreach (UserRoleDto user in users) {
			List<UsersRolesDto> userRoles = (await rolesProvider.GetRolesByUserId(user.UserId, new RoleValidityPeriodQueryParameters(ValidityPeriodStatus.Active))).Data;
			// Single requires this private role to appear exactly once in the user's active roles,
			// and it throws otherwise.
			UsersRolesDto privateRole = userRoles.Single(role => role.Id == privateRoleId);
			// Only added roles that the user does not already hold in an active period are
			// assigned.
			List<Guid> rolesToAssign = update.AddedLinkedRoles
				.Where(role => !userRoles.Select(userRole => userRole.Id).Contains(role.Id()))
				.Select(role => role.Id())
				.ToList();
			// Users who already hold every added role are skipped.
			if (!rolesToAssign.Any()) {
				continue;
			}

			// One AssignMultipleRoles call is made per validity period of the private role, in
			// ValidFrom order, so the added roles copy the private role's periods. For example, a
			// period that started yesterday and one that starts next year give a first call with
			// no start and a second call starting next year.
			foreach (UserRoleValidityPeriodDto period in privateRole.ValidityPeriods.OrderBy(validityPeriod => validityPeriod.ValidFrom)) {
				DateTime? validFrom = period?.ValidFrom;
				// A start in the past becomes null. A comparison with null is false, so a null
				// start also stays null. A missing time zone is sent as an empty string.
				if (validFrom < DateTime.UtcNow) {
					validFrom = null;
				}

				await rolesProvider.AssignMultipleRoles(user.UserId, rolesToAssign, validFrom, period?.ValidTo, period?.TimeZoneId ?? string.Empty);
			}
		}
	}
}
