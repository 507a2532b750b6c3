/*
 * Change callbacks that the MVVM toolkit calls after generated observable properties change keep
 * the key editor's dependent state in step. Selecting or clearing phone, key fob or K5 key
 * recomputes whether the sources list shows. Selecting a fob or K5 key also refreshes its checkbox
 * label and makes sure one entry control exists. Replacing the phone key container moves the
 * property-change subscription to the new instance.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Application;
using JaldaTra.Application.Keys;
using JaldaTra.Application.Users;
using JaldaTra.Domain;
using JaldaTra.Domain.Keys;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using PhoneNumbers;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
{
    #region Methods

    [SuppressMessage("Minor Code Smell", "S1481:Unused local variables should be removed", Justification = "Discerd method")]
    [SuppressMessage("Minor Code Smell", "S1144:Unused private types or members should be removed", Justification = "Generated code")]
    partial void OnPhoneKeySourceItemContainerViewModelChanged(KeySourceItemContainerViewModel? oldValue, KeySourceItemContainerViewModel? newValue)
    {
        // Unsubscribing the outgoing container stops it from still raising
        // OnContainerPropertyChanged on this view model after it has been replaced.
        if (oldValue != null)
        {
            oldValue.PropertyChanged -= OnContainerPropertyChanged;
        }

        if (newValue != null)
        {
            newValue.PropertyChanged += OnContainerPropertyChanged;
        }

        // Visibility of the validity periods is recomputed for whichever container is now current,
        // including when it becomes null.
        UpdateValidityPeriodsVisibility();
    }

    [SuppressMessage("Minor Code Smell", "S1144:Unused private types or members should be removed", Justification = "Generated code")]
    partial void OnKeyFobCountChanged(int oldValue, int newValue)
    {
        UpdateKeyFobCheckboxText();
    }

    [SuppressMessage("Minor Code Smell", "S1144:Unused private types or members should be removed", Justification = "Generated code")]
    partial void OnK5KeyCountChanged(int oldValue, int newValue)
    {
        UpdateK5KeyCheckboxText();
    }

    [SuppressMessage("Minor Code Smell", "S1144:Unused private types or members should be removed", Justification = "Generated code")]
    partial void OnIsPhoneKeySelectedChanged(bool value)
    {
        // Selecting phone keys runs SelectPhoneKeys; clearing the selection calls
        // ShowHidePhoneDetails only while the details are shown.
        if (value)
        {
            SelectPhoneKeys();
        }
        else if (ArePhoneDetailsVisible)
        {
            ShowHidePhoneDetails();
        }

        // The sources list stays visible while any of the three key kinds is selected, for example
        // phone cleared but key fob still selected keeps it shown.
        IsSourcesListVisible = IsKeyFobSelected || value || IsK5KeySelected;

        // The lock list shows only when phone keys are selected and their details are visible.
        PhoneKeySourceItemContainerViewModel.IsLockListVisible = value && ArePhoneDetailsVisible;

        // The refresh runs on a thread-pool task and is not awaited, so this handler returns
        // without waiting for it.
        Task.Run(async () =>
        {
#pragma warning disable CA2007
            await PhoneKeySourceItemContainerViewModel.SelectedKeySourcesUpdated();
#pragma warning restore CA2007
        });
    }

    [SuppressMessage("Minor Code Smell", "S1144:Unused private types or members should be removed", Justification = "Generated code")]
    partial void OnIsKeyFobSelectedChanged(bool value)
    {
        IsSourcesListVisible = IsPhoneKeySelected || value || IsK5KeySelected;

        if (value == false)
        {
            // Deselecting restores the plain label in place of the text that
            // UpdateKeyFobCheckboxText sets.
            KeyFobCheckboxText = SharedStrings.KeyFob ?? string.Empty;
        }
        else
        {
            UpdateKeyFobCheckboxText();

            // The first selection with no fob entries adds one, so the user always has a control
            // to fill in.
            if (KeyFobItemContainerViewModels.Count == 0)
            {
                AddNewKeyFobControl();
            }
        }
    }

    [SuppressMessage("Minor Code Smell", "S1144:Unused private types or members should be removed", Justification = "Generated code")]
    partial void OnIsK5KeySelectedChanged(bool value)
    {
        IsSourcesListVisible = IsPhoneKeySelected || IsKeyFobSelected || value;

        if (value == false)
        {
            K5KeyCheckboxText = SharedStrings.K5Key ?? string.Empty;
        }
        else
        {
            UpdateK5KeyCheckboxText();

            if (K5KeyItemContainerViewModels.Count == 0)
            {
                // Mirrors the key fob branch: an empty K5 list gets one initial entry.
                AddNewK5KeyControl();
            }
        }
    }

    [SuppressMessage("Minor Code Smell", "S1144:Unused private types or members should be removed", Justification = "Generated code")]
    partial void OnArePhoneDetailsVisibleChanged(bool value)
    {
        // This mirrors the details flag alone, without checking IsPhoneKeySelected as the
        // selection handler does.
        PhoneKeySourceItemContainerViewModel.IsLockListVisible = value;
    }

    #endregion // Methods
}
