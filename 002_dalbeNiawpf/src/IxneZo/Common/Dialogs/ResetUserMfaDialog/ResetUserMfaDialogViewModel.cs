/*
 * View model for a dialog that resets one user's multi-factor authentication. After construction
 * with the user's id, InitializeAsync loads the user and picks a starting status of NotStarted or
 * NotAdmin. Each status change runs OnResetUserMfaStatusChanged, which sets the icons, button,
 * title and message bound by the view. ResetMfaAsync runs the reset, maps the returned account
 * kind to a final status and closes the dialog host with that status as its result.
 */
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Users;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Application.Users;
using JaldaTra.Shared.Users;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.ResetUserMfaDialog;

public partial class ResetUserMfaDialogViewModel : ObservableValidatorBase
{
#region Fields

   /// <summary>
   /// Used only by ResetMfaAsync to perform the reset and report the account kind.
   /// </summary>
   private readonly IAccountLookup _userHelper;
   /// <summary>
   /// Used only by InitializeAsync to load the user.
   /// </summary>
   private readonly IUserRepository _userQueries;

   [ObservableProperty]
   private bool _isErrorIconVisible;

   [ObservableProperty]
   private bool _isSuccessIconVisible;

   [ObservableProperty]
   private bool _isQuestionIconVisible;

   [ObservableProperty]
   private bool _isSpinnerVisible;

   [ObservableProperty]
   private ActionItem _statusMessage;

   [ObservableProperty]
   private string _statusMessageCont;

   [ObservableProperty]
   private bool _isResetMfaButtonVisible;

   [ObservableProperty]
   private bool _isStatusMessageContVisible;

   [ObservableProperty]
   private Guid _userId;

   [ObservableProperty]
   private string _userName;

   [ObservableProperty]
   private string _email;

   [ObservableProperty]
   private string _dialogTitle;

   [ObservableProperty]
   private ResetUserMfaStatus _resetUserMfaStatus;

   [ObservableProperty]
   private string _closeButtonText;
#endregion

#region Constructors

   public ResetUserMfaDialogViewModel(IAccountLookup userHelper, IUserRepository userQueries, Guid userId)
   {
      _userHelper = userHelper;
      _userQueries = userQueries;
      UserId = userId;
   }
#endregion

#region Methods

   public async Task InitializeAsync()
   {
      var user = await _userQueries.GetUserById(UserId);
      // UserName is assigned before the status because the change handler formats UserName into
      // the status message.
      UserName = user.Email;
      var isAdmin = UserRights.IsAdmin(user.UserRights.ToArray());

      ResetUserMfaStatus = isAdmin ? ResetUserMfaStatus.NotStarted : ResetUserMfaStatus.NotAdmin;
   }

   [RelayCommand]
   private void CloseDialog()
   {
      // The dialog result is always NotStarted here, whatever the current status.
      DialogHost.CloseDialogCommand.Execute(ResetUserMfaStatus.NotStarted, null);
   }

   [RelayCommand]
   private async Task ResetMfaAsync()
   {
      // The change handler hides the reset button and shows only the spinner while the call is
      // awaited.
      ResetUserMfaStatus = ResetUserMfaStatus.ResetInProgress;
      var resetResult = await _userHelper.ResetUserMfaAndGetAccountKind(UserId);
      // Standard maps to ResetSucceeded and Guest to NotAdmin. Any other kind maps to ResetFailed.
      var resetUserMfaStatus = resetResult switch
      {
         AccountKind.Standard => ResetUserMfaStatus.ResetSucceeded,
         AccountKind.Guest => ResetUserMfaStatus.NotAdmin,
         _ => ResetUserMfaStatus.ResetFailed
      };

      ResetUserMfaStatus = resetUserMfaStatus;
      // The dialog closes with the final status as its result.
      DialogHost.CloseDialogCommand.Execute(ResetUserMfaStatus, null);
   }

   partial void OnResetUserMfaStatusChanged(ResetUserMfaStatus value)
   {
      // These flags are cleared first so that only the incoming state's icon or button stays
      // visible. ResetSucceeded and ResetFailed have no case below, so for them all four flags
      // stay hidden.
      IsErrorIconVisible = false;
      IsQuestionIconVisible = false;
      IsResetMfaButtonVisible = false;
      IsSpinnerVisible = false;

      switch (value)
      {
         case ResetUserMfaStatus.NotStarted:
            IsQuestionIconVisible = true;
            IsResetMfaButtonVisible = true;
            StatusMessage = new ActionItem
            {
               Text = string.Format(UsersStrings.ResetMfaMethodDialog_Subtext, UserName),
               Type = ActionItemIconType.None
            };

            DialogTitle = UsersStrings.ResetMfaMethodQuestion;
            CloseButtonText = CommonStrings.Cancel;
            break;
         case ResetUserMfaStatus.NotAdmin:
            StatusMessage = new ActionItem
            {
               Text = string.Format(UsersStrings.ResetMfaMethodDialog_NotAdminSubtext, UserName),
               Type = ActionItemIconType.None
            };

            IsErrorIconVisible = true;
            DialogTitle = UsersStrings.ResetMfaMethod;
            CloseButtonText = CommonStrings.Close;
            break;
         // Only the spinner changes here. The message, title and close text keep the values from
         // the previous state.
         case ResetUserMfaStatus.ResetInProgress:
            IsSpinnerVisible = true;
            break;
      }
   }
#endregion
}
