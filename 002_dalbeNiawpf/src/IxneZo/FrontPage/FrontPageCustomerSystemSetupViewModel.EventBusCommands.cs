/*
 * Command handlers here publish front-page navigation requests on two event buses. Link handlers
 * send a FrontPageLinkCommand holding one FrontPageLinkOptions value on the link bus, and Manage
 * handlers send a FrontPageMenuCommand value on the menu bus. LoadSystemStatisticsAsync starts
 * every count query at once, waits for all of them together, and then stores each result in its
 * backing field through a paired delegate, in the order the queries were added.
 */
using CommunityToolkit.Mvvm.Input;
using Humanizer;
using dalbeNia.application.IxneZo;
using dalbeNia.shared;
using dalbeNia.wpf.Common;
using JaldaTra;
using JaldaTra.Domain.Access;
using JaldaTra.Domain.Business;
using JaldaTra.Domain.ExtensionMethods;
using JaldaTra.Domain.Position;
using JaldaTra.Domain.Scheduling;
using JaldaTra.Extensions;
using JaldaTra.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.FrontPage
{
	public partial class FrontPageCustomerSystemSetupViewModel : LocalizableObservableValidator
	{
		/// <summary>
		/// Each Link handler wraps its option in a one-element collection expression, because the
		/// link command carries a collection of options.
		/// </summary>
		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void ProgrammingKeysLink()
		{
			_frontPageMenuLinkEventBus.Publish(new FrontPageLinkCommand<FrontPageLinkOptions>([FrontPageLinkOptions.ProgrammingKeys]));
		}

		/// <summary>
		/// Manage handlers go to the menu bus instead of the link bus, so subscribers on each bus
		/// receive a different message type.
		/// </summary>
		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void ProgrammingKeysManage()
		{
			_frontPageMenuEventBus.Publish(FrontPageMenuCommand.ProgrammingKeys);
		}

		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void LocksLink()
		{
			_frontPageMenuLinkEventBus.Publish(new FrontPageLinkCommand<FrontPageLinkOptions>([FrontPageLinkOptions.Locks]));
		}

		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void OnlineDeviceLink()
		{
			_frontPageMenuLinkEventBus.Publish(new FrontPageLinkCommand<FrontPageLinkOptions>([FrontPageLinkOptions.Devices]));
		}

		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void AccessPointsManage()
		{
			_frontPageMenuEventBus.Publish(FrontPageMenuCommand.AccessPoints);
		}

		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void AccessPointGroupsLink()
		{
			_frontPageMenuLinkEventBus.Publish(new FrontPageLinkCommand<FrontPageLinkOptions>([FrontPageLinkOptions.AccessPointGroups]));
		}

		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void AccessPointGroupsManage()
		{
			_frontPageMenuEventBus.Publish(FrontPageMenuCommand.AccessPointGroups);
		}

		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void UserRolesLink()
		{
			_frontPageMenuLinkEventBus.Publish(new FrontPageLinkCommand<FrontPageLinkOptions>([FrontPageLinkOptions.UserRoles]));
		}

		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void UserRolesManage()
		{
			_frontPageMenuEventBus.Publish(FrontPageMenuCommand.UserRoles);
		}

		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void ManagePrivatePremisesLink()
		{
			_frontPageMenuLinkEventBus.Publish(new FrontPageLinkCommand<FrontPageLinkOptions>([FrontPageLinkOptions.Premises]));
		}

		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void ManagePrivatePremisesManage()
		{
			_frontPageMenuEventBus.Publish(FrontPageMenuCommand.Premises);
		}

		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void ManageBlocklistGroupsLink()
		{
			_frontPageMenuLinkEventBus.Publish(new FrontPageLinkCommand<FrontPageLinkOptions>([FrontPageLinkOptions.BlocklistGroups]));
		}

		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void ManageBlocklistGroupsManage()
		{
			_frontPageMenuEventBus.Publish(FrontPageMenuCommand.BlocklistGroups);
		}

		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void ManagePremisesPropertiesLink()
		{
			_frontPageMenuLinkEventBus.Publish(new FrontPageLinkCommand<FrontPageLinkOptions>([FrontPageLinkOptions.PremisesProperties]));
		}

		[global::CommunityToolkit.Mvvm.Input.RelayCommand]
		private void ManagePremisesPropertiesManage()
		{
			_frontPageMenuEventBus.Publish(FrontPageMenuCommand.PremisesProperties);
		}

		private async Task LoadSystemStatisticsAsync()
		{
			// Each entry pairs a pending count with the delegate that stores it, which keeps the
			// waiting step separate from the assigning step.
			var tasks = new List<(Task<int> task, Action<int> assign)>();

			// All four premise-type closures share this counter. Each adds its count and copies
			// the running total into _premisesCount, so counts of 2, 5, 0 and 3 leave it at 10.
			var premiseTypeCount = 0;

			foreach (var typeName in new[]
				{PremiseType.Agent, PremiseType.Board, PremiseType.Other, PremiseType.PhysicalPerson})
			{
				// The continuation reads t.Result, so a failed premise query rethrows there,
				// faults this task, and in turn faults the WhenAll.
				tasks.Add((_premiseService.GetPremisesByTypeAsync(typeName).ContinueWith(t => t.Result.Count),
					count =>
					{
						premiseTypeCount += count;
						_premisesCount = premiseTypeCount;
					}));

			}

			// The remaining queries each map one count to exactly one field.
			tasks.Add((_lockService.CountAllAsync(), count => _lockCount = count));
			tasks.Add((_deviceService.CountAllAsync(), count => _onlineDeviceCount = count));
			tasks.Add((_lockGroupService.GetCountAsync(), count => _lockGroupsCount = count));
			tasks.Add((_blockListGroupService.GetCountAsync(), count => _blocklistGroupsCount = count));
			tasks.Add((_deviceToBeProgrammedService.GetCountAsync(), count => _devicesRequiringProgrammingCount = count));
			tasks.Add((_programmingTokenService.CountAllAsync(), count => _programmingKeysCount = count));

			// Wait for all counts
			await Task.WhenAll(tasks.Select(t => t.task));

			// Apply results
			foreach (var (task, assign) in tasks)
			{
				// Every task has already finished, so each await returns immediately. The
				// assignments run one after another in list order, which means the shared premise
				// counter is never updated concurrently.
				assign(await task);
			}
		}
	}
}
