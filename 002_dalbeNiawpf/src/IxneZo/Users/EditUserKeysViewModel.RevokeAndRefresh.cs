/*
 * Reconciles a user's key and locking-plan assignments with the roles they come from, then pushes
 * revocations to hardware. RefreshInternal gets role ids, either passed in or read from the user's
 * key stacks, and asks for confirmation before reloading. It then removes stacks that no role
 * supplies, adds or re-roles the ones a role does supply, and saves all queued commands in one
 * SaveChangesAsync call. Only after that save does it run the two revoke methods, which write the
 * open flag as false for selected entries and deploy it to each entry's container, and finally it
 * reloads the user's keys.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
{
	/// <summary>
	/// Only entries flagged both Updated and IsAdded with a non-blank public key are processed. For
	/// each, the container is looked up by serial number, the open-now value is written as false,
	/// and then the same false value is deployed to that container. A failed lookup shows a message
	/// and moves on to the next key. An exception ends the loop for every key left, is logged and
	/// shown, and the configuration check below still runs.
	/// </summary>
	private async Task RevokeSelectedKeysFromRoleAsync()
	{
		try
		{
			IHardwareManager hardwareManager = HardwareManager;
			try
			{
				IEnumerable<OpenedUserKeyDto> selectedOpenedKeys = AssignedOpenedDetails.Where(m => m.Updated && m.IsAdded == true).ToList();
				var addOpenedKeys = selectedOpenedKeys.Select(m => new { m.Key!.PublicKey,m.Key.SerialNumber }).ToList();
				if (addOpenedKeys.Count > 0)
					foreach (var lockPlan in addOpenedKeys)
					{
						string? publicKeyHex = lockPlan.PublicKey;
						if (string.IsNullOrWhiteSpace(publicKeyHex)) continue;
						var containerResponse = await hardwareManager.FindIxneZoContainerAsync(lockPlan.SerialNumber);
						if (!containerResponse.Successful())
						{
							await Messages.OkAsync("Find Manager", containerResponse.ResultMessage, true);
							continue;
						}

						await ExecuteUpdateOpenNowAsync(UserVirtualKey.Id,lockPlan.PublicKey, false);
						await hardwareManager.DeployManagerKeyAsync(containerResponse.Value!, lockPlan.PublicKey, false, CancellationToken.None);
					}

			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Failed to revoke keys to role");
				await MessageService.ShowMessageAsync($"Failed to revoke selected keys to role. \n\n{ex.Message}");
			}

			// This runs whether the loop finished or threw, and an unconfigured system only
			// produces a notice, with nothing undone. Exceptions from this check or from reading
			// HardwareManager go to the outer catch.
			bool isConfigured = await hardwareManager.IsHardwareConfiguredAsync();
			if (!isConfigured)
			{
				await MessageService.ShowMessageAsync("The system is not properly configured, revoke operation will be performed locally.");

			}
		}
		catch (Exception ex)
		{
			_logger.LogError(ex, "Failed to revoke keys to role");
			await MessageService.ShowMessageAsync($"Failed to revoke selected keys to role. \n\n{ex.Message}");
		}
	}
	/// <summary>
	/// Same flow as RevokeSelectedKeysFromRoleAsync, but over the selected locking plans and
	/// writing the 24-hour value instead of open-now.
	/// </summary>
	private async Task RevokeSelectedLockPlansFromRoleAsync()
	{
		try
		{
			IHardwareManager hardwareManager = HardwareManager;
			try
			{
				IEnumerable<OpenedLockPlanUserDto> selectedOpenedLockPlans = AssignedOpenedLockingPlanDetails.Where(m => m.Updated && m.IsAdded == true).ToList();
				var addOpenedLockPlans = selectedOpenedLockPlans.Select(m => new { m.LockPlan!.PublicKey,m.LockPlan.SerialNumber }).ToList();
				if (addOpenedLockPlans.Count > 0)
					foreach (var lockPlan in addOpenedLockPlans)
					{
						string? publicKeyHex = lockPlan.PublicKey;
						if (string.IsNullOrWhiteSpace(publicKeyHex)) continue;

						var containerResponse = await hardwareManager.FindIxneZoContainerAsync(lockPlan.SerialNumber);
						if (!containerResponse.Successful())
						{
							await Messages.OkAsync("Find Manager", containerResponse.ResultMessage, true);
							continue;
						}

						await ExecuteUpdateOpen24HourAsync(UserVirtualKey.Id, lockPlan.PublicKey, false);
						await hardwareManager.DeployManagerKeyAsync(containerResponse.Value!, lockPlan.PublicKey, false, CancellationToken.None);
					}


			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Failed to revoke keys to role");
				await MessageService.ShowMessageAsync($"Failed to revoke selected locking plans to role. \n\n{ex.Message}");
			}

			bool isConfigured = await hardwareManager.IsHardwareConfiguredAsync();
			if (!isConfigured)
			{
				await MessageService.ShowMessageAsync("The system is not properly configured, assignment operation will be performed locally.");

			}
		}
		catch (Exception ex)
		{
			_logger.LogError(ex, "Failed to revoke locking plans to role");
			await MessageService.ShowMessageAsync($"Failed to revoke selected locking plans to role. \n\n{ex.Message}");
		}
	}
	/// <summary>
	/// A null roleIds means the ids are derived from the user's own key stacks, and an empty set
	/// returns before any prompt. Every command sent here uses Commit = false, so nothing is
	/// persisted until the single save near the end.
	/// </summary>
	async Task RefreshInternal(HashSet<Guid>? roleIds = null)
	{
		var updateIds = roleIds ?? await GetRoleIdFromKeysAsync();
		if (updateIds.Count == 0)
			return;

		var dlgResult = await MessageService.ShowMessageAsync("This user assignment will be updated based on assigned roles. Do you wish to continue?", "Update", MessageBoxButton.YesNo);
		if (dlgResult != MessageBoxResult.Yes)
			return;

		// These are captured before LoadUserKeysAsync runs, and the public-key sets used to find
		// stacks to remove are built from them.
		var currentOpenedKeys = AssignedOpenedDetails;
		var currentOpenedLockPlans = AssignedOpenedLockingPlanDetails;
		EnsureExpirationTime();
		await LoadUserKeysAsync();


		// GetRoleEntityAsync reads role ids from the keys again rather than using updateIds. A
		// stack whose role is not in this list is skipped both when removing and when adding.
		var roleEntities = await GetRoleEntityAsync();

		var stackKeys = await _sender.Send(new QueryRoleKeys(updateIds));
		var currentKeyIds = currentOpenedKeys.Select(x => x.PublicKey).ToHashSet();
		// These are the keys the user holds that no role in updateIds supplies. For example, held
		// {A, B, C} and role keys {B, C} give [A], which is unstacked under the role named in its
		// FromRole.
		var keysToDelete = currentKeyIds.Except(stackKeys.Select(x => x.Key!.PublicKey)).ToList();
		foreach (var key in keysToDelete)
		{
			var keyStack = AssignedOpenedDetails.FirstOrDefault(t => t.PublicKey == key);
			if (keyStack != null)
			{
				var role = roleEntities.FirstOrDefault(p => p.Id == keyStack.FromRole);
				if (role != null)
				{
					var cmdKey = new StackKeyAssignmentDto(role, UserVirtualKey, keyStack.PublicKey!, DateTimeOffset.Now, null);
					var cmdKeyResult = await _sender.Send(new CommandUnstackKey(cmdKey) { Commit = false });
				}

			}
		}

		// This is loaded once, before the loop below queues any stack commands.
		var assignedStackKeys = await _sender.Send(new QueryAssignedKeyStacks(UserVirtualKey.Id));

		foreach (var item in stackKeys)
		{
			var keyObject = await _sender.Send(new QueryKeys(true) { PublicKey = item.Key!.PublicKey! });
			var role = roleEntities.FirstOrDefault(p => p.Id == item.OpenOnRoleId);
			if (role != null)
			{
				// A role key whose Open time is less than a year from now counts as single. For
				// example, Open three months ahead is single and Open two years ahead is not.
				// Single keys take their expiry from each of the user's single stacks that has
				// one, and all others are stacked with no expiry.
				bool isSingle = item.Open!.Ticks < DateTimeOffset.Now.AddYears(1).Ticks;
				if (isSingle)
				{
					var singleItems = await _sender.Send(new QuerySingleAssignedKeyStack(UserVirtualKey.Id, keyObject.PublicKey!));
					foreach (var key in singleItems)
					{
						if (!key.OpenExpire.HasValue)
							continue;
						// With no existing stack for this user and key, a new one is queued. An
						// existing stack under a different role has its role switched, reusing the
						// found Id. A stack already on the same role is left unchanged.
						var foundItem = assignedStackKeys.FirstOrDefault(f => f.UserId == UserVirtualKey.Id && f.PublicKey == keyObject.PublicKey);
						if (foundItem == null)
						{
							var cmdKey = new StackKeyAssignmentDto(role, UserVirtualKey, keyObject.PublicKey!, DateTimeOffset.Now, key.OpenExpire.Value);
							var cmdKeyResult = await _sender.Send(new CommandStackKey(cmdKey) { Commit = false });
						}
						else
						{
							if (foundItem.OpenOnRoleId != item.OpenOnRoleId)
							{
								var cmdUpdate = new StackKeyAssignmentDto(role, UserVirtualKey, keyObject.PublicKey!, DateTimeOffset.Now, key.OpenExpire);
								cmdUpdate.Id = foundItem.Id;
								var cmdUnstackResult = await _sender.Send(new CommandUpdateKeyRole(cmdUpdate) { Commit = false });
							}
						}
					}

				}
				else
				{
					var foundItem = assignedStackKeys.FirstOrDefault(f => f.UserId == UserVirtualKey.Id && f.PublicKey == keyObject.PublicKey);

					if (foundItem == null)
					{
						var cmdKey = new StackKeyAssignmentDto(role, UserVirtualKey, keyObject.PublicKey!, DateTimeOffset.Now, null);
						var cmdKeyResult = await _sender.Send(new CommandStackKey(cmdKey) { Commit = false });
					}
					else
					{
						if (foundItem.OpenOnRoleId != item.OpenOnRoleId)
						{
							var cmdUpdate = new StackKeyAssignmentDto(role, UserVirtualKey, keyObject.PublicKey!, DateTimeOffset.Now, null);
							cmdUpdate.Id = foundItem.Id;
							var cmdUnstackResult = await _sender.Send(new CommandUpdateKeyRole(cmdUpdate) { Commit = false });
						}
					}




				}



			}

		}


		// Locking plans follow the same remove, add and re-role pattern as keys, but without the
		// split between single and permanent.
		var stackLockPlans = await _sender.Send(new Queryroles_LockPlans(updateIds));
		var currentLockPlansIds = currentOpenedLockPlans.Select(x => x.PublicKey).ToHashSet();
		var lockPlansToDelete = currentLockPlansIds.Except(stackLockPlans.Select(x => x.LockPlan!.PublicKey)).ToList();
		foreach (var key in lockPlansToDelete)
		{
			var keyStack = AssignedOpenedLockingPlanDetails.FirstOrDefault(t => t.PublicKey == key);
			if (keyStack != null)
			{
				var role = roleEntities.FirstOrDefault(p => p.Id == keyStack.FromRole);
				if (role != null)
				{
					var cmdLockPlan = new StackLockPlanAssignmentDto(role, UserVirtualKey, keyStack.PublicKey!, null);
					var cmdLockPlanResult = await _sender.Send(new CommandUnstackLockPlan(cmdLockPlan) { Commit = false });
				}
			}

		}

		var assignedStackLockPlans = await _sender.Send(new QueryAssignedLockPlanStacks(UserVirtualKey.Id));

		foreach (var item in stackLockPlans)
		{
			var keyObject = await _sender.Send(new QueryLockPlans() { PublicKey = item.LockPlan!.PublicKey! });
			var role = roleEntities.FirstOrDefault(p => p.Id == item.OpenOnRoleId);
			if (role != null)
			{

				var foundItem = assignedStackLockPlans.FirstOrDefault(f => f.UserId == UserVirtualKey.Id && f.PublicKey == keyObject.PublicKey);

				if (foundItem == null)
				{
					var cmdKey = new StackLockPlanAssignmentDto(role, UserVirtualKey, keyObject.PublicKey!, null);
					var cmdKeyResult = await _sender.Send(new CommandStackLockPlan(cmdKey) { Commit = false });
					// After a new locking-plan stack is queued successfully, the security flag is
					// set to true for all of the user's keys with that plan's group serial number.
					// The same is done for an existing revoked stack that is already on the same
					// role.
					if (cmdKeyResult.IsSuccess)
					{
						var security = new UpdateAllKeyIsSecuritySetDtoQuery
						{
							UserId = UserVirtualKey.Id,
							SerialNumber = keyObject.LockingPlanGroup!.ItemSerialNumber,
							Value = true,
						};
						var updated = await _sender.Send(new CommandUpdateAllIsSecuritySetByUserId(security) { Commit = false });
					}

				}
				else
				{
					if (foundItem.OpenOnRoleId != item.OpenOnRoleId)
					{
						var cmdUpdate = new StackLockPlanAssignmentDto(role, UserVirtualKey, keyObject.PublicKey!, null);
						cmdUpdate.Id = foundItem.Id;
						var cmdUnstackResult = await _sender.Send(new CommandUpdateLockPlanRole(cmdUpdate) { Commit = false });
					}
					else if (foundItem.Revoked)
					{
						var security = new UpdateAllKeyIsSecuritySetDtoQuery
						{
							UserId = UserVirtualKey.Id,
							SerialNumber = keyObject.LockingPlanGroup!.ItemSerialNumber,
							Value = true,
						};
						var updated = await _sender.Send(new CommandUpdateAllIsSecuritySetByUserId(security) { Commit = false });

					}
				}



			}

		}

		// One save covers every command queued above, and it is skipped when the tracker holds no
		// changes.
		if (_context.ChangeTracker.HasChanges())
			await _context.SaveChangesAsync();

		// The hardware revoke steps run only after the save, and the user's keys are reloaded last
		// to show the final state.
		await RevokeSelectedKeysFromRoleAsync();
		await RevokeSelectedLockPlansFromRoleAsync();
		await LoadUserKeysAsync();
	}
	/// <summary>
	/// _isRefreshing stays true for the whole refresh and is cleared in finally, so an exception
	/// still resets it.
	/// </summary>
	private async Task RefreshForRolesAsync(HashSet<Guid> roleIds)
	{
		_isRefreshing = true;
		try
		{
			await RefreshInternal(roleIds);
		}
		finally
		{
			_isRefreshing = false;
		}
	}
	/// <summary>
	/// Exposed as the generated RefreshCommand. No role ids are passed, so they are derived from
	/// the user's keys.
	/// </summary>
	[RelayCommand]
	private async Task RefreshAsync()
	{
		await RefreshInternal();
	}
	

}
