/*
 * Backs the MFA method choice during registration. It offers the enabled MFA methods as a list,
 * and when one is selected it asks the login flow to switch to that method's registration screen
 * through the inherited InvokeChangeScreenStateEvent. The prompt text is held in an observable
 * property so that UpdateLocalization can refresh it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Login.Common;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Authentication;
using JaldaTra.Presentation;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Login.MFA.Register;

public partial class MfaRegistrationViewModel : LoginObservableValidatorBase
{
	[ObservableProperty] private bool _isSoftwareTokenMfaRegistrationVisible;
	[ObservableProperty] private string _selectMultiFactorAuthenticationMfaMethodAndEnterRequiredDetailsText = LoginStrings.SelectMultiFactorAuthenticationMfaMethodAndEnterRequiredDetails;

	public MfaRegistrationViewModel(ICognitoAuthService authenticationProvider, IMessageService messageService,
		ISharedLoginDataService sharedLoginDataService, ISnackbarMessageQueue snackbarMessageQueue,
		IDispatcherHelper dispatcherHelper, ILocalizationService localizationService) :
		base(authenticationProvider, messageService, sharedLoginDataService, snackbarMessageQueue, dispatcherHelper, localizationService)
	{
	}

	public override void UpdateLocalization()
	{
		// Reassigning through the generated property raises change notification, so bound text
		// follows a language switch.
		SelectMultiFactorAuthenticationMfaMethodAndEnterRequiredDetailsText = LoginStrings.SelectMultiFactorAuthenticationMfaMethodAndEnterRequiredDetails;

		base.UpdateLocalization();
	}

	/// <summary>
	/// Each read builds a fresh sequence: every MfaMethod member is wrapped and kept only if its
	/// IsEnabled is true.
	/// </summary>
	public IEnumerable<MfaMethodValues> MfaMethodValues => ((MfaMethod[])Enum.GetValues(typeof(MfaMethod)))
		.Select(o => new MfaMethodValues
		{
			MfaMethod = o
		})
		.Where(o => o.IsEnabled);

	/// <summary>
	/// The generated command lets the view bind its SelectionChanged event to this handler.
	/// </summary>
	[RelayCommand]
	private void OnSelected(SelectionChangedEventArgs args)
	{
		if (args != null)
		{
			// Only the first added item counts. An empty selection or a foreign item yields null,
			// which matches no case, so the screen stays unchanged.
			var value = args.AddedItems.Count > 0 ? (args.AddedItems[0] as MfaMethodValues)?.MfaMethod : null;

			// Methods other than Sms and TimeBasedOneTimePassword are ignored.
			switch (value)
			{
				case MfaMethod.Sms:
					InvokeChangeScreenStateEvent(LoginScreenStates.RegisterSmsMfa);
					break;

				case MfaMethod.TimeBasedOneTimePassword:
					InvokeChangeScreenStateEvent(LoginScreenStates.RegisterSoftwareTokenMfa);
					break;
			}
		}
	}
}
