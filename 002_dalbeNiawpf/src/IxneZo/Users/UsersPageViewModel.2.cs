using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using JaldaTra.Application;
using JaldaTra.Domain.Users;
using JaldaTra.Domain.Users.Get;
using JaldaTra.Presentation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class UsersPageViewModel : PremisesFilterPage
{
    [RelayCommand]
    private async Task ReadKeyFobAuditTrails()
    {
        // Lowered first so that raising it again in the finally block shows the newest message,
        // even when it matches the previous one.
        UsersSnackbarActive = false;

        try
        {
            var cancellationToken = CancellationTokenHelper.CreateCancellationToken();

            var readKeyFobAuditTrailsWorkspace = new ReadKeyFobAuditTrailsWorkspace();
            readKeyFobAuditTrailsWorkspace.EmptyKeyFobWorkspaceMessage($"{SelectedPremisesDescription} saknar nycklar att läsa av.");

            var readKeyFobAuditTrailWorkflow = new ReadKeyFobAuditTrailWorkflow(readKeyFobAuditTrailsWorkspace);
            UsersEndlessSnackbarActive = true;
            var readResult = await readKeyFobAuditTrailWorkflow.ExecuteAsync(cancellationToken);
            if (!readResult.IsOk)
            {
                SnackbarMessage = readResult.Error;
            }
            else
            {
                // Reloads with the current page, page size, sort and premises so the grid stays
                // where the user was after the audit trails are read.
                await Refresh(new UserQueryParameters(
                   page: Users.CurrentPage,
                   numberOfUsers: Users.PageSize,
                   sortField: Users.CurrentSort?.PropertyName,
                   sortDirection: Users.CurrentSort?.Direction,
                   keyPremises: SelectedPremises));
            }
        }
        catch (LogoutDetectedException)
        {
            // Logout must escape this handler; without the rethrow the general catch below would
            // swallow it and only show a snackbar.
            throw;
        }
        catch (Exception ex)
        {
            Logger.GetLoggerForContext()
                .Error(ex, "An unexpected error occurred while reading key fobs {Message}", ex.Message);
            SnackbarMessage = $"Ett oväntat fel inträffade: {ex.Message}. Vänligen försök igen.";
        }
        finally
        {
            // Runs on every path, including the rethrown logout, so the endless snackbar never
            // stays on screen.
            UsersEndlessSnackbarActive = false;
            UsersSnackbarActive = true;
        }
    }

    [RelayCommand]
    private async Task OnGridSearch(string searchText)
    {
        try
        {
            var cancellationToken = CancellationTokenHelper.CreateCancellationToken();
            UsersEndlessSnackbarActive = true;

            // A new search always starts at page 1, because the old page number may be past the
            // end of the filtered result.
            var filter = new UserFilterConfiguration(
                page: 1,
                numberOfUsers: Users.PageSize,
                sortField: Users.CurrentSort?.PropertyName,
                sortDirection: Users.CurrentSort?.Direction,
                searchText: searchText);

            var cmd = new GetPagedUsersCommand(filter, cancellationToken, SelectedPremises);
            var result = await cmd.ExecuteAsync();

            if (!result.IsOk)
            {
                SnackbarMessage = result.Error;
            }
            else
            {
                Users.RefreshItems(result.Data.Users, result.Data.PageInformation);
                // The grid is refreshed before this check, so an empty search leaves an empty grid
                // plus this message rather than the previous rows.
                if (result.Data.PageInformation.TotalItems == 0)
                {
                    SnackbarMessage = $"Inga anläggningar hittades som matchar sökningen '{searchText}'";
                }
            }
        }
        catch (Exception ex)
        {
            Logger.GetLoggerForContext()
                .Error(ex, "An unexpected error occurred during keys search {Message}", ex.Message);
            SnackbarMessage = $"Nyckelsökning misslyckades: {ex.Message}";
        }
        finally
        {
            UsersEndlessSnackbarActive = false;
            UsersSnackbarActive = true;
        }
    }

    /// <summary>
    /// Never raises or clears the endless snackbar; callers that show it must clear it themselves.
    /// Failures are logged and reported through SnackbarMessage instead of being thrown.
    /// </summary>
    private async Task Refresh(UserQueryParameters paginationParameters)
    {
        try
        {
            var cancellationToken = CancellationTokenHelper.CreateCancellationToken();

            var cmd = new GetPagedUsersCommand(paginationParameters, cancellationToken);
            var result = await cmd.ExecuteAsync();

            if (!result.IsOk)
            {
                SnackbarMessage = result.Error;
            }
            else
            {
                Users.RefreshItems(result.Data.Users, result.Data.PageInformation);
                if (result.Data.PageInformation.TotalItems == 0)
                {
                    SnackbarMessage = $"Ingen anläggnings information tillgänglig för {SelectedPremisesDescription}.";
                }
            }
        }
        catch (Exception ex)
        {
            Logger.GetLoggerForContext()
                .Error(ex, "An unexpected error occurred while retrieving paginated user {Message}", ex.Message);
            SnackbarMessage = $"Kunde inte hämta paginerad användarinformation. {ex.Message}";
        }
    }

    [RelayCommand]
    private Task RemoveUser()
    {
        return RemoveUserDialog(SelectedUserId);
    }

    [RelayCommand]
    private Task BlockKeyDialog(Guid keyId)
    {
        // Only CloseAction clears this. The workflow is started without being awaited, so the
        // command finishes at once and the snackbar stays until the workflow closes.
        UsersEndlessSnackbarActive = true;
        var blockWorkflow = new BlockKeyWorkflow
        {
            CloseAction = () =>
            {
                UsersSnackbarMessageQueue.Enqueue("Nyckeln har manuellt låsts. OBS TESTFUNKTION!");
                UsersEndlessSnackbarActive = false;
                return Task.CompletedTask;
            }
        };

        var fireForgetApplication = new FireAndForgetApplicationBuilder(
            blockWorkflow)
                .WithLogException(HandleLogException)
                .WithHandleException(HandleException)
                .WithUserCanceledAction(HandleUserCanceled)
                .WithLogoutAction(HandleLogout)
                .WithTerminallyExitAction(HandleTerminlly)
                .Build();

        fireForgetApplication.Run(OnError);
        return Task.CompletedTask;
    }

    [RelayCommand]
    private Task ClearKey()
    {
        var clearKeyCommand = new ClearKeyCommand(CancellationTokenHelper.CreateCancellationToken());
        UsersEndlessSnackbarActive = true;
        // With CancellationToken.None the continuation is always scheduled, so the callback also
        // sees faulted and canceled clear-key tasks.
        return clearKeyCommand.ExecuteAsync()
            .ContinueWith(async task => await ClearApplicationKeyCommandCallback(task), CancellationToken.None);
    }

    [RelayCommand]
    private void EditUser()
    {
        var editUserWizard = _windowLocator.ResolveWindow<EditUserWizard>();
        var editUserWizardViewModel = _viewModelLocator.Resolve<EditUserWizardViewModel>();
        editUserWizardViewModel.UserId = SelectedUserId;
        // Removing the handler before adding it keeps one subscription if the locator hands back
        // the same view model again. Two subscriptions would reload the grid twice.
        editUserWizardViewModel.WizardFinished -= UserWizardFinished;
        editUserWizardViewModel.WizardFinished += UserWizardFinished;

        editUserWizard.DataContext = editUserWizardViewModel;
        // Blocks until the wizard closes. The reload comes through WizardFinished, not from this
        // call returning.
        editUserWizard.ShowDialog();
    }

    [RelayCommand]
    private void AddUser()
    {
        var addUserWizard = _windowLocator.ResolveWindow<AddUserWizard>();
        var addUserWizardViewModel = _viewModelLocator.Resolve<AddUserWizardViewModel>();
        addUserWizardViewModel.WizardFinished -= UserWizardFinished;
        addUserWizardViewModel.WizardFinished += UserWizardFinished;

        addUserWizard.DataContext = addUserWizardViewModel;
        addUserWizard.ShowDialog();
    }

    private void UserWizardFinished(object? sender, EventArgs e)
    {
        // The task is discarded so the event handler stays synchronous. The wizard does not wait
        // for the reload.
        _ = Refresh();
    }

    private Task RemoveUserDialog(Guid userId)
    {
        var resetWorkflow = new DeleteHardwareUserWorkflow
        {
            CloseAction = () =>
            {
                UsersSnackbarMessageQueue.Enqueue("Användaren har tagits bortt.");
                UsersEndlessSnackbarActive = false;
                return Task.CompletedTask;
            }
        };

        var fireForgetApplication = new FireAndForgetApplicationBuilder(
            resetWorkflow)
            .WithLogException(HandleLogException)
            .WithHandleException(HandleException)
            .WithUserCanceledAction(HandleUserCanceled)
            .WithLogoutAction(HandleLogout)
            .WithTerminallyExitAction(HandleTerminlly)
            .Build();

        // Fire and forget: outcomes reach the user only through the handlers above and
        // CloseAction.
        fireForgetApplication.Run(OnError);

        return Task.CompletedTask;
    }

    [RelayCommand]
    private void CloseEndlessSnackbar(object param)
    {
        UsersEndlessSnackbarActive = false;
        // Clearing the message as well keeps a closed snackbar from reappearing with stale text
        // the next time it is shown.
        SnackbarMessage = string.Empty;
    }

    private Task ResetMfaDialog(Guid userId)
    {
        var resetWorkflow = new ResetHardwareUserPackageWorkflow(userId)
        {
            CloseAction = () =>
            {
                UsersSnackbarMessageQueue.Enqueue("Klarkoden har tagits bortt.");
                return Task.CompletedTask;
            }
        };

        var fireForgetApplication = new FireAndForgetApplicationBuilder(
            resetWorkflow)
                .WithLogException(HandleLogException)
                .WithHandleException(HandleException)
                .WithUserCanceledAction(HandleUserCanceled)
                .WithLogoutAction(HandleLogout)
                .WithTerminallyExitAction(HandleTerminlly)
                .Build();

        fireForgetApplication.Run(OnError);
        return Task.CompletedTask;
    }

    [RelayCommand]
    private Task ResetMfaMethod()
    {
        return ResetMfaDialog(SelectedUserId);
    }

    private Task UpdateOverflowButtonBarIsEnabled()
    {
        return Task.CompletedTask;
    }

    private async void OnBlockKeyMenuItemMouseEnter(object sender, MouseEventArgs e)
    {
        var menuItem = sender as MenuItem;
        if (menuItem is not null)
        {
            var cmd = new GetPackageDetailsCommand(SelectedUserId, CancellationTokenHelper.CreateCancellationToken());
            var res = await cmd.ExecuteAsync();
            // ItemsSource must be detached before Items can be cleared, because WPF rejects
            // changes to Items while ItemsSource is set. Clearing on every hover also removes
            // entries from the previously selected user. If the lookup fails, the submenu stays
            // empty.
            menuItem.ItemsSource = null;
            menuItem.Items.Clear();
            if (res.IsOk)
            {
                // The key id from the package details becomes the command parameter of every
                // sub-item.
                var items1 = await PopulateSubItems(res.Data.KeyId);
                if (items1 is not null)
                {
                    menuItem.ItemsSource = items1;
                }
            }
        }
    }

    /// <summary>
    /// All four entries run the same command with the same parameter, and only the header differs.
    /// The result is already complete when returned.
    /// </summary>
    private Task<List<MenuItem>> PopulateSubItems(Guid userId)
    {
        List<MenuItem> items = [];

        var blockInNextBlockZeroMessageQueueItem = new MenuItem()
        {
            Header = "Låsa nästkommande lådsläge 0",
            Command = BlockKeyDialogCommand,
            CommandParameter = userId,
        };
        var blockInNextBlockColumn1MessageQueueItem = new MenuItem()
        {
            Header = "Låsa nästkommande lådsläge 1",
            Command = BlockKeyDialogCommand,
            CommandParameter = userId,
        };
        var blockInNextBlockColumn2MessageQueueItem = new MenuItem()
        {
            Header = "Låsa nästkommande lådsläge 2",
            Command = BlockKeyDialogCommand,
            CommandParameter = userId,
        };
        var blockInNextBlockColumn3MessageQueueItem = new MenuItem()
        {
            Header = "Låsa nästkommande lådsläge 3",
            Command = BlockKeyDialogCommand,
            CommandParameter = userId,
        };

        // Entries appear in the order added, 0 to 3.
        items.Add(blockInNextBlockZeroMessageQueueItem);
        items.Add(blockInNextBlockColumn1MessageQueueItem);
        items.Add(blockInNextBlockColumn2MessageQueueItem);
        items.Add(blockInNextBlockColumn3MessageQueueItem);

        return Task.FromResult(items);
    }
}
