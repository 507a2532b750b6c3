/*
 * Keeps the key fob and K5 key checkbox labels showing their key counts, and decides whether the
 * key sources control shows validity periods. A change to a container's IsValid reruns that check
 * over the key fob, phone and K5 key sources.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls;
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Application;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using PhoneNumbers;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
{
	private void UpdateKeyFobCheckboxText()
	{
		// A count of 3 gives the label followed by " (3)". A count of zero or less shows the bare
		// label, or an empty string if the label is null.
		KeyFobCheckboxText = KeyFobCount > 0
			? $"{SharedStrings.KeyFob} ({KeyFobCount})"
			: SharedStrings.KeyFob ?? string.Empty;
	}

	private void UpdateK5KeyCheckboxText()
	{
		K5KeyCheckboxText = K5KeyCount > 0
			? $"{SharedStrings.K5Key} ({K5KeyCount})"
			: SharedStrings.K5Key ?? string.Empty;
	}

	private void OnContainerPropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		switch (e.PropertyName)
		{
			// Only IsValid changes trigger the check; other property changes are ignored.
			case nameof(KeySourceItemContainerViewModel.IsValid):
				UpdateValidityPeriodsVisibility();
				break;
		}
	}

	private void UpdateValidityPeriodsVisibility()
	{
		// A container counts only if it is invalid and also has a non-empty error message, so an
		// invalid container without a message does not show the periods.
		bool isKeyFobAreaVisible = IsKeyFobSelected
			&& KeyFobItemContainerViewModels.Any(vm =>
					!vm.KeySourceItemContainerViewModel.IsValid &&
					!string.IsNullOrEmpty(vm.KeySourceItemContainerViewModel.ValidationErrorMessage));

		bool isPhoneAreaVisible = IsPhoneKeySelected &&
			(!PhoneKeySourceItemContainerViewModel.IsValid &&
			!string.IsNullOrEmpty(PhoneKeySourceItemContainerViewModel.ValidationErrorMessage));

		bool isK5KeyAreaVisible = IsK5KeySelected
			&& K5KeyItemContainerViewModels.Any(vm =>
					!vm.KeySourceItemContainerViewModel.IsValid &&
					!string.IsNullOrEmpty(vm.KeySourceItemContainerViewModel.ValidationErrorMessage));

		// Validity periods show if any one of the three selected areas has a failing container.
		KeySourcesControlViewModel.AreValidityPeriodsVisible = (isKeyFobAreaVisible || isPhoneAreaVisible || isK5KeyAreaVisible);
	}
}
