/*
 * Turns clicks on the customer system setup front page into messenger messages, so this view model
 * opens no tab or manager window itself. Each [RelayCommand] method becomes a generated command
 * property for the view to bind. Methods ending in Link send an OpenTabMessage carrying a tab id
 * from Constants, and those ending in Manage send a message asking for the matching manager. The
 * commands share no state and need no call order.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Devices;
using dalbeNia.wpf.IxneZo.Keys;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.OnlineDevices;
using dalbeNia.wpf.IxneZo.Premises;

namespace dalbeNia.wpf.IxneZo.FrontPage
{
	public partial class FrontPageCustomerSystemSetupViewModel : LocalizableObservableValidator
	{
		#region Relay commands

		/// <summary>
		/// The toolkit's generator exposes this method as a PremisesLinkCommand property, so
		/// renaming a method here also renames the property the view binds to.
		/// </summary>
		[RelayCommand]
		private void PremisesLink()
		{
			Messenger.Send(new OpenTabMessage(Constants.PremisesTabId));
		}

		[RelayCommand]
		private void PremisesManage()
		{
			// ManagePremisesPropertiesManage sends this same message with the same false argument.
			Messenger.Send(new OpenPremisesManagerMessage(false));
		}

		[RelayCommand]
		private void AdminRolesManage()
		{
			Messenger.Send(new OpenAdminRolesManagerMessage());
		}

		[RelayCommand]
		private void ManageAdminRolesLink()
		{
			Messenger.Send(new OpenTabMessage(Constants.AdministratorRolesTabId));
		}

		[RelayCommand]
		private void ProgrammingKeysLink()
		{
			Messenger.Send(new OpenTabMessage(Constants.ProgrammingKeysTabId));
		}

		[RelayCommand]
		private void ProgrammingKeysManage()
		{
			Messenger.Send(new OpenProgrammingKeysManagerMessage());
		}

		[RelayCommand]
		private void LocksLink()
		{
			// Sends LockingDevicesTabId, and this file has no matching Manage command for locks.
			Messenger.Send(new OpenTabMessage(Constants.LockingDevicesTabId));
		}

		[RelayCommand]
		private void OnlineDeviceLink()
		{
			Messenger.Send(new OpenTabMessage(Constants.OnlineDevicesTabId));
		}

		[RelayCommand]
		private void AccessPointsManage()
		{
			Messenger.Send(new OpenAccessPointsManagerMessage());
		}

		[RelayCommand]
		private void AccessPointGroupsLink()
		{
			// The tab id for access point groups is LockGroupsTabId.
			Messenger.Send(new OpenTabMessage(Constants.LockGroupsTabId));
		}

		[RelayCommand]
		private void AccessPointGroupsManage()
		{
			Messenger.Send(new OpenAccessPointsGroupsManagerMessage());
		}

		[RelayCommand]
		private void UserRolesLink()
		{
			Messenger.Send(new OpenTabMessage(Constants.UserRolesTabId));
		}

		[RelayCommand]
		private void UserRolesManage()
		{
			Messenger.Send(new OpenUserRolesManagerMessage());
		}

		[RelayCommand]
		private void ManagePrivatePremisesLink()
		{
			// PremisesLink and ManagePremisesPropertiesLink send this same PremisesTabId, so all
			// three open the same tab.
			Messenger.Send(new OpenTabMessage(Constants.PremisesTabId));
		}

		[RelayCommand]
		private void ManagePrivatePremisesManage()
		{
			Messenger.Send(new OpenPrivatePremisesManagerMessage());
		}

		[RelayCommand]
		private void ManageBlocklistGroupsLink()
		{
			Messenger.Send(new OpenTabMessage(Constants.BlockedKeysTabId));
		}

		[RelayCommand]
		private void ManageBlocklistGroupsManage()
		{
			Messenger.Send(new OpenBlocklistManagerMessage());
		}

		[RelayCommand]
		private void ManagePremisesPropertiesLink()
		{
			Messenger.Send(new OpenTabMessage(Constants.PremisesTabId));
		}

		[RelayCommand]
		private void ManagePremisesPropertiesManage()
		{
			Messenger.Send(new OpenPremisesManagerMessage(false));
		}

		#endregion
	}
}
