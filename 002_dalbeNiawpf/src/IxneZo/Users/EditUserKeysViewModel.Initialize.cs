/*
 * Builds the user-keys wizard page. When UserId is set it loads the user's email, roles,
 * shared-access role information, phone key, key fobs and K5 keys, and turns each key's roles into
 * key source items for its container view model. It then sets counts and selection flags from the
 * filled collections. Messenger handlers and CollectionChanged handlers are attached only at the
 * end, so nothing added during loading reaches them, and the phone key validity component is
 * updated last.
 */
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application.Keys;
using JaldaTra.Application.Roles;
using JaldaTra.Application.Users;
using JaldaTra.Presentation;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Roles;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Messages;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
{
	public override async Task Initialize()
	{
		UserGuide = IsEditMode
			? UserInterfaceConstants.UserEditWizardUserGuide
			: UserInterfaceConstants.UserAddWizardUserGuide;

		// Without a UserId the whole load is skipped, so the collections stay as they are and only
		// the flag and handler setup below runs.
		if (UserId.HasValue)
		{
			var user = await _userQueries.GetUserById(UserId.Value);
			Email = user.Email;
			
			Description = UsersStrings.KeysAndRightsDescriptionEdit;

			var roles = await _roleQueries.GetByUserId(UserId.Value);
			var userRoles = roles
				.ToList();

			OriginallyAssignedRoles = userRoles
				.Select(o => (RoleWithValidityPeriod)o)
				.ToList();

			// The locks of every assigned role are flattened into one list, which FilterRoleTags
			// receives together with the email.
			var originalAccessRights = OriginallyAssignedRoles
				.SelectMany(o => o.AllLocks)
				.ToList();

			var userTypeRoles = userRoles
				.Where(o => o.Type == RoleType.SharedAccess)
				.ToList();

			// Only the first Premises entry of each SharedAccess role is used, with duplicates
			// removed; a role with no premises contributes the element type's default value.
			var originalRoleIds = userTypeRoles
				.Select(o => o.Premises.FirstOrDefault())
				.Distinct()
				.ToList();

			var roleInformationForCombinedShares = await _sharedRolesQueries.FilterRoleTags(
				originalRoleIds, Email, originalAccessRights);

			RoleInformationForCombinedShares = roleInformationForCombinedShares;

			// Except drops entries equal to the SharedAccess roles, and the combined-share roles
			// are appended in their place.
			var currentRoles = OriginallyAssignedRoles
				.Except(userTypeRoles)
				.ToList();

			currentRoles.AddRange(RoleInformationForCombinedShares);

			// Overridden validity periods are applied before the roles reach AllSelectedRoles, so
			// the selection shows the overridden periods.
			currentRoles = ApplyOverriddenValidityPeriods(currentRoles);
			foreach (var role in currentRoles)
				AllSelectedRoles.Add(role);

			var userKey = await _keyQueries.GetKeyById(UserId.Value);
			if (userKey is not null)
			{
				PhoneKey = userKey;
				IsPhoneKeySelected = true;

				// Phone key roles are the current roles whose Id appears in the key's Roles, plus
				// every combined-share role, whether or not the key lists it.
				SelectedPhoneKeyRoles = currentRoles
					.Where(o => userKey.Roles.Contains(o.Id))
					.ToObservableCollection();
				
				foreach (var role in RoleInformationForCombinedShares)
					SelectedPhoneKeyRoles.Add(role);

				var keySourceItems =
					_keySourceItemHelper.CreateKeySourceItems(SelectedPhoneKeyRoles, _overriddenValidityPeriods);

				// Cleared before refilling so the source list holds only this key's items.
				KeySourcesControlViewModel.KeySourceItems.Clear();
				foreach (var keySourceItem in keySourceItems)
					KeySourcesControlViewModel.KeySourceItems.Add(keySourceItem);

				PhoneKeySourceItemContainerViewModel = new KeySourceItemContainerViewModel(
					userKey.Id, userKey.BlockingState, userKey.State, KeyType.PhoneKey, _messenger);

				await PhoneKeySourceItemContainerViewModel.PopulateSelectedKeySourceItems(keySourceItems);
			}

			var keyFobKeys =
				await _keyQueries.GetKeysByType(UserId.Value,
					new[] { KeyType.KeyFob });
			// Each key is paired with its type so fobs and K5 keys can share one loop and be
			// sorted into their lists at the end.
			var keyFobs = keyFobKeys.Select(k => (k, KeyType.KeyFob));

			var k5Keys =
				await _keyQueries.GetKeysByType(UserId.Value,
					new[] { KeyType.K5Key });

			var keyFobAndK5Keys = keyFobs
				.Concat(k5Keys.Select(k => (k, KeyType.K5Key)))
				.ToList();

			foreach (var (key, type) in keyFobAndK5Keys)
			{
				var blocklistGroup = await _blocklistsQueries.GetBlocklistGroup(key.BlocklistId);

				var keyFobItemContainerViewModel = new KeyFobItemContainerViewModel(key, _roleQueries,
					_blocklistsQueries, blocklistGroup, _messenger, type);
				var keyRoles = await GetCombinedRoleListForKey(key);

				// Any key role whose Id matches one of the user's roles is replaced by the user's
				// instance; for example, key role Id 7 becomes the user's role Id 7.
				for (var i = 0; i < keyRoles.Count; i++)
				{
					var userRole = userRoles.FirstOrDefault(o => o.Id == keyRoles[i].Id);
					if (userRole != null)
						keyRoles[i] = userRole;
				}

				keyRoles = ApplyOverriddenValidityPeriods(keyRoles);

				var keySourceItems = _keySourceItemHelper.CreateKeySourceItems(keyRoles, _overriddenValidityPeriods);
				await keyFobItemContainerViewModel.KeySourceItemContainerViewModel.PopulateSelectedKeySourceItems(
					keySourceItems);

				// Assigned roles come only from the user's roles named on the key, separately from
				// the combined list used for the source items.
				var assignedRoles = userRoles
					.Where(o => key.Roles.Contains(o.Id))
					.Cast<RoleWithValidityPeriod>()
					.ToObservableCollection();
				// Cached roles are set before the current roles, and CompleteInitialization runs
				// only after both.
				keyFobItemContainerViewModel.UpdateCachedRoles(assignedRoles);
				keyFobItemContainerViewModel.UpdateRoles(assignedRoles);
				keyFobItemContainerViewModel.CompleteInitialization();

				if (type != KeyType.K5Key)
				{
					KeyFobItemContainerViewModels.Add(keyFobItemContainerViewModel);
				}
				else
				{
					K5KeyItemContainerViewModels.Add(keyFobItemContainerViewModel);
				}
			}
		}

		// Count and selection are set only when fobs exist; otherwise they keep their prior
		// values.
		if (KeyFobItemContainerViewModels.Any())
		{
			KeyFobCount = KeyFobItemContainerViewModels.Count;
			IsKeyFobSelected = true;
		}

		// Selection stays enabled only while every fob is Programmed. With no fobs, All
		// returns true, so it is enabled.
		IsKeyFobSelectionEnabled = KeyFobItemContainerViewModels.All(keyFob =>
			keyFob.KeyState == KeyProgrammingState.Programmed);

		if (K5KeyItemContainerViewModels.Any())
		{
			K5KeyCount = K5KeyItemContainerViewModels.Count;
			IsK5KeySelected = true;
		}

		// K5 key selection follows the same Programmed rule as the fobs.
		IsK5KeySelectionEnabled = K5KeyItemContainerViewModels.All(keyFob =>
			keyFob.KeyState == KeyProgrammingState.Programmed);

		_messenger.Register<RoleSelectionChangedMessage>(this, RoleSelectionChangedMessageHandler);
		_messenger.Register<PrivatePremisesSelectionChangedMessage>(this, PrivatePremisesSelectionChangedMessageHandler);
		_messenger.Register<SelectedPhoneKeySourceItemsChangedMessage>(this,
			SelectedPhoneKeySourceItemsChangedMessageHandler);
		KeyFobItemContainerViewModels.CollectionChanged += KeyItemContainerViewModelsOnCollectionChanged;
		K5KeyItemContainerViewModels.CollectionChanged += KeyItemContainerViewModelsOnCollectionChanged;
		await UpdatePhoneKeyValidityComponent();
	}
}
