/*
 * Assigns selected keys and locking plans to roles and queues the matching stack records. The two
 * hardware methods walk entries flagged Updated and IsAdded and find each entry's container by
 * serial number. For each entry they write the open value as true and deploy it, wait one second,
 * then write false and deploy again. The role helpers turn the user's key stacks into a set of
 * role ids and then into undeleted role entities. The two Execute methods write an open value for
 * a public key and, when it was added or updated, queue stack records; every command uses Commit =
 * false and none of these methods saves.
 */
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
{
	/// <summary>
	/// A failed container lookup shows a message and skips only that key. Any exception ends the
	/// loop for the remaining keys and is logged and shown before the configuration check.
	/// </summary>
	private async Task AssignSelectedKeysToRoleAsync()
	{
		try
		{
			IHardwareManager hardwareManager = HardwareManager;

			try
			{
				IEnumerable<OpenedUserKeyDto> selectedOpenedKeys = AssignedOpenedDetails.Where(m => m.Updated && m.IsAdded == true).ToList();
				var addOpenedKeys = selectedOpenedKeys.Select(m => new { m.Key!.PublicKey, m.Key.SerialNumber }).ToList();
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
						// The open-now value is written and deployed as true, then after a
						// one-second wait written and deployed as false. Each key therefore takes
						// at least a second and ends with the flag false.
						await ExecuteUpdateOpenNowAsync(UserVirtualKey.Id, lockPlan.PublicKey, true);
						await hardwareManager.DeployManagerKeyAsync(containerResponse.Value!, lockPlan.PublicKey, true, CancellationToken.None);
						await Task.Delay(1000);
						await ExecuteUpdateOpenNowAsync(UserVirtualKey.Id, lockPlan.PublicKey, false);
						await hardwareManager.DeployManagerKeyAsync(containerResponse.Value!, lockPlan.PublicKey, false, CancellationToken.None);
					}


			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Failed to assign keys to role");
				await MessageService.ShowMessageAsync($"Failed to assign selected keys to role. \n\n{ex.Message}");
			}

			bool isConfigured = await hardwareManager.IsHardwareConfiguredAsync();
			if (!isConfigured)
			{
				await MessageService.ShowMessageAsync("The system is not properly configured, assignment operation will be performed locally.");

			}
		}
		catch (Exception ex)
		{
			_logger.LogError(ex, "Failed to update user key timezone");
			await MessageService.ShowMessageAsync($"Failed to update keys open in hour. \n\n{ex.Message}");
		}
	}
	/// <summary>
	/// Same sequence as AssignSelectedKeysToRoleAsync, but over the selected locking plans and
	/// using the 24-hour value.
	/// </summary>
	private async Task Add24HourSelectedLockPlansToRoleAsync()
	{
		try
		{
			IHardwareManager hardwareManager = HardwareManager;

			try
			{
				IEnumerable<OpenedLockPlanUserDto> selectedOpenedLockPlans = AssignedOpenedLockingPlanDetails.Where(m => m.Updated && m.IsAdded == true).ToList();
				var addOpenedLockPlans = selectedOpenedLockPlans.Select(m => new { m.LockPlan!.PublicKey, m.LockPlan.SerialNumber }).ToList();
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
						await ExecuteUpdateOpen24HourAsync(UserVirtualKey.Id, lockPlan.PublicKey, true);
						await hardwareManager.DeployManagerKeyAsync(containerResponse.Value!, lockPlan.PublicKey, true, CancellationToken.None);
						await Task.Delay(1000);
						await ExecuteUpdateOpen24HourAsync(UserVirtualKey.Id, lockPlan.PublicKey, false);
						await hardwareManager.DeployManagerKeyAsync(containerResponse.Value!, lockPlan.PublicKey, false, CancellationToken.None);
					}


			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Failed to assign keys to role");
				await MessageService.ShowMessageAsync($"Failed to assign selected keys to role. \n\n{ex.Message}");
			}

			bool isConfigured = await hardwareManager.IsHardwareConfiguredAsync();
			if (!isConfigured)
			{
				await MessageService.ShowMessageAsync("The system is not properly configured, assignment operation will be performed locally.");

			}
		}
		catch (Exception ex)
		{
			_logger.LogError(ex, "Failed to update locking plans open in hour:");
			await MessageService.ShowMessageAsync($"Failed to updaet locking plans open in hour. \n\n{ex.Message}");
		}
	}

	/// <summary>
	/// When the user's keys yield no role ids, all undeleted roles are returned. Otherwise only
	/// undeleted roles whose Id is in that set are returned.
	/// </summary>
	private async ValueTask<List<RoleEntity>> GetRoleEntityAsync()
	{
		var roleIds = await GetRoleIdFromKeysAsync();
		var queryRole = new QueryRole().Init();
		var roleEntities = await _sender.Send(queryRole);
		if (roleIds.Count == 0)
			roleEntities = roleEntities.Where(m => m.DeletedOn == null).ToList();
		else
			roleEntities = roleEntities.Where(m => roleIds.Contains(m.Id) && m.DeletedOn == null).ToList();

		return roleEntities;
	}
	private async Task<HashSet<Guid>> GetRoleIdFromKeysAsync()
	{
		var queryRoleKeys = new Queryroles_Keys() { UserId = UserVirtualKey.Id };
		var roleKeys = await _sender.Send(queryRoleKeys);

		// Stacks without a role id are dropped and repeats collapse, so two keys on the same role
		// give one id.
		var roleIds = roleKeys
			.Select(m => m.OpenOnRoleId)
			.Where(id => id.HasValue)
			.Select(id => id!.Value)
			.ToHashSet();
		return roleIds;
	}
	/// <summary>
	/// The key opens now from AssignedTimeStamp. Its open value expires at
	/// AssignedExpirationTimeStamp, or one year from now when that is null, while the stack record
	/// gets the expiration as is, which may be null.
	/// </summary>
	async Task<int> ExecuteAssignKeyAsync(string publicKey, Guid roleId)
	{
		var commandKeyOpenValue = new CommandKeyOpenValueStack()
		{
			PublicKey = publicKey,
			OpenNow = true,
			OpenOn = AssignedTimeStamp.UtcDateTime,
			OpenExpire = AssignedExpirationTimeStamp != null ? AssignedExpirationTimeStamp.Value.UtcDateTime : DateTimeOffset.UtcNow.AddYears(1).UtcDateTime,
			Commit = false
		};

		var result = await _sender.Send(commandKeyOpenValue);

		var roleEntity = await _sender.Send(new QueryRoleById() { RoleId = roleId });
		// The user's single stacks for this key are replaced only when the role exists and the
		// result is Added or Updated: each is unstacked, then one new stack is queued. The
		// returned int is the ExecuteResult value in every case.
		if (roleEntity != null && (result.ExecuteResult == ExecuteResult.Updated || result.ExecuteResult == ExecuteResult.Added))
		{

			var singleAssignedKeys = await _sender.Send(new QuerySingleAssignedKeyStack(UserVirtualKey.Id, publicKey));
			foreach (var key in singleAssignedKeys)
			{
				var unstackResult = await _sender.Send(new CommandUnstackKey(key) { Commit = false });
			}
			var cmdKey = new StackKeyAssignmentDto(roleEntity, UserVirtualKey, publicKey, DateTimeOffset.Now, AssignedExpirationTimeStamp?.UtcDateTime);
			var cmdKeyResult = await _sender.Send(new CommandStackKey(cmdKey) { Commit = false });
		}

		return (int)result.ExecuteResult;
	}
	/// <summary>
	/// Writes a 24-hour open value with OpenNow false and OpenOn set to the minimum date. Unlike
	/// the key path, an existing locking-plan stack for this user and key is kept and nothing new
	/// is queued. Only when none exists is a stack added and the security flag set for all of the
	/// user's keys with the response's group serial number.
	/// </summary>
	async Task<int> ExecuteAssign24HourAsync(string publicKey, Guid roleId)
	{
		var commandKeyOpenValue = new CommandKeyOpenValueStack()
		{
			PublicKey = publicKey,
			OpenNow = false,
			OpenOn = ApplicationConstants.MinDateTime,
			OpenExpire = AssignedExpirationTimeStamp != null ? AssignedExpirationTimeStamp.Value.UtcDateTime : DateTimeOffset.UtcNow.AddYears(1).UtcDateTime,
			Commit = false
		};

		var result = await _sender.Send(commandKeyOpenValue);

		var roleEntity = await _sender.Send(new QueryRoleById() { RoleId = roleId });
		if (roleEntity != null && (result.ExecuteResult == ExecuteResult.Updated || result.ExecuteResult == ExecuteResult.Added))
		{

			var fetchItem = await _sender.Send(new QueryAssignedLockPlanStacks(UserVirtualKey.Id, publicKey));
			if (fetchItem.Count == 0)
			{
				var cmdKey = new StackLockPlanAssignmentDto(roleEntity, UserVirtualKey, publicKey, AssignedExpirationTimeStamp?.UtcDateTime);
				var cmdKeyResult = await _sender.Send(new CommandStackLockPlan(cmdKey) { Commit = false });
				var cmdKeya = new UpdateAllKeyIsSecuritySetDtoQuery
				{
					UserId = UserVirtualKey.Id,
					SerialNumber = result.Response!.ItemSerialNumber,
					Value = true
				};
				var updateResult = await _sender.Send(new CommandUpdateAllIsSecuritySetByUserId(cmdKeya) { Commit = false });
			}
		}
		return (int)result.ExecuteResult;
	}
}
