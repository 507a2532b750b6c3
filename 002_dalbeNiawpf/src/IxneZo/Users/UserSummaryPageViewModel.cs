/*
 * Summary page for the user add and edit wizards. It picks the user guide from edit mode before
 * base initialization runs. Each non-null Email change rebuilds EmailInfoContent as a plain label
 * followed by the highlighted address.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Application.Services;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class UserSummaryPageViewModel : IxneZoSummaryPageViewModel {

	[ObservableProperty]
	private bool _isSendInvitationEnabled;

	[ObservableProperty]
	private string _email;

	[ObservableProperty]
	private bool _isSignupInvitationVisible;

	/// <summary>
	/// Starts as an empty list, so the view has something to bind to before any email is set.
	/// </summary>
	[ObservableProperty]
	private IReadOnlyList<StyledInlineItem> _emailInfoContent = Array.Empty<StyledInlineItem>();

	 public override Task Initialize() {
        UserGuide = this.IsEditMode ? UserInterfaceConstants.UserEditWizardUserGuide : UserInterfaceConstants.UserAddWizardUserGuide;
        return base.Initialize();
    }

    partial void OnEmailChanged(string value)
    {
        // A null email keeps the previous EmailInfoContent, while an empty string still builds the
        // label with an empty highlight.
        if (value == null)
        {
            return;
        }
        EmailInfoContent = TextBuilder.Create()
            .AddPlainText(UsersStrings.InvitationWillBeSentTo + ": ")
            .AddHighlight(value)
        .ToReadOnlyList();
    }
}
