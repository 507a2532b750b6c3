/*
 * View model for a page that edits one programming key. It handles the key's label, with
 * validation and a debounced page title, and a list of administrator selector rows. The page-wide
 * AvailableAdministrators list and each row's own AvailableAdministrators pool are kept in step by
 * handlers on every row's RemoveRequested and SelectedAdministratorChanged events, which move an
 * administrator out of the pools when it is picked and back when it is released. Description,
 * ShowWarningDescription, IsDeleteCommandVisible and ErrorState are worked out from the key's
 * State, the restriction flag, the number of selected administrators and validation errors. User
 * edits move PageState from Existing to Updated. Rows must be registered when they are added and
 * unregistered when they are removed or when the page is disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Validation;
using JaldaTra.Shared;
using JaldaTra.Shared.ProgrammingKeys;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage
{
    public partial class ManageProgrammingKeyPageViewModel : ListControlPageViewModelBase, IEquatable<ManageProgrammingKeyPageViewModel>, IDisposable
    {
        /// <summary>
        /// Created first in the constructor and used by OnLabelChanged to delay PageTitle updates
        /// while the label is typed; disposed in Dispose(bool).
        /// </summary>
        private readonly IDebouncer _pageTitleDebouncer;

        /// <summary>
        /// Page-wide administrator list, copied from the constructor argument. A first pick removes
        /// an entry from it; removing a row or replacing a pick adds the released administrator
        /// back.
        /// </summary>
        [ObservableProperty]
        private IList<AdministratorInformationViewModel> _availableAdministrators = new List<AdministratorInformationViewModel>();

        /// <summary>
        /// Replacing the whole collection raises a change for
        /// IsAtLeastOneAdministratorErrorVisible, but adding or removing items does not. That is
        /// why the row handlers call OnPropertyChanged for it themselves.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsAtLeastOneAdministratorErrorVisible))]
        private ObservableCollection<AdministratorSelectionControlViewModel> _administratorSelectionControls = new();

        /// <summary>
        /// When true, the key may have no administrators at all: the "at least one" error is
        /// suppressed, every empty row can be removed, and the last row can be removed.
        /// </summary>
        [ObservableProperty]
        private bool _isAdministratorListRestricted;

        /// <summary>
        /// Only ClearingRetryPostponed and ClearingFailed turn IsEditingEnabled off.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsEditingEnabled))]
        private ProgrammingKeyErrorState _errorState;

        /// <summary>
        /// The label is required, regex-checked and must pass IsLabelValid. With both MinLength and
        /// MaxLength at 5 it must be exactly 5 characters. NotifyDataErrorInfo validates on each
        /// set, which feeds the HasErrors value read by the description logic.
        /// </summary>
        [CustomRequired(nameof(CommonStrings.Validation_Required), AllowEmptyStrings = false)]
        [RegexBasedInputValidation(RegexValidationType.Default)]
        [ObservableProperty]
        [CustomValidation(typeof(ManageProgrammingKeyPageViewModel), nameof(IsLabelValid))]
        [MinLength(5, ErrorMessageResourceName = nameof(ProgrammingKeysStrings.ProgrammingKeyLabeL_UseValidFormat),
            ErrorMessageResourceType = typeof(ProgrammingKeysStrings))]
        [MaxLength(5, ErrorMessageResourceName = nameof(ProgrammingKeysStrings.ProgrammingKeyLabeL_UseValidFormat),
            ErrorMessageResourceType = typeof(ProgrammingKeysStrings))]
        [NotifyDataErrorInfo]
        private string _label = string.Empty;

        /// <summary>
        /// Holds "Required" while the label is empty and an empty string otherwise; OnLabelChanged
        /// keeps it updated.
        /// </summary>
        [ObservableProperty]
        private string _labelHelperText = CommonStrings.Required;

        /// <summary>
        /// A new key re-raises SerialNumber, IsAdminEditingVisible and IsLabelEditingEnabled, and
        /// OnProgrammingKeyChanged refreshes row editability.
        /// </summary>
        [NotifyPropertyChangedFor(nameof(SerialNumber))]
        [NotifyPropertyChangedFor(nameof(IsAdminEditingVisible))]
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsLabelEditingEnabled))]
        private ProgrammingKey _programmingKey;

        public ManageProgrammingKeyPageViewModel(ProgrammingKey programmingKey,
                                                 IList<AdministratorInformationViewModel> availableAdministrators,
                                                 IList<AdministratorInformationViewModel> currentAdministrators,
                                                 IDebouncerFactory debouncerFactory)
        {
            // Must come before Label is set, because the Label setter calls OnLabelChanged, which
            // uses the debouncer.
            _pageTitleDebouncer = debouncerFactory.Create();

            Label = programmingKey.Label;
            ProgrammingKey = programmingKey;
            // Copied so that adding to and removing from the page's list never changes the
            // caller's list.
            AvailableAdministrators = new List<AdministratorInformationViewModel>(availableAdministrators);
            // One row per current administrator. The row selects the instance with the same Id
            // from the page list when there is one. Its pool is the page list minus the other
            // current administrators; for current A and B, row A can pick A but not B. Except
            // compares with the type's default equality.
            AdministratorSelectionControls = currentAdministrators.Select(x => new AdministratorSelectionControlViewModel
                                                                         {
                                                                             SelectedAdministrator = AvailableAdministrators.SingleOrDefault(y => y.Id == x.Id) ?? x,
                                                                             AvailableAdministrators = AvailableAdministrators.Except(currentAdministrators.Where(y => y.Id != x.Id)).ToObservableCollection()
                                                                         })
                                                                 .ToObservableCollection();
            IsAdministratorListRestricted = programmingKey.HasRestrictedUsers;

            // An unrestricted key with no administrators gets one empty row so a selector is
            // shown; a restricted key may show no rows.
            if (!AdministratorSelectionControls.Any() && !IsAdministratorListRestricted)
            {
                AdministratorSelectionControls.Add(new AdministratorSelectionControlViewModel
                                                   {
                                                       SelectedAdministrator = null,
                                                       AvailableAdministrators = AvailableAdministrators.ToObservableCollection()
                                                   });
            }

            // Every row, including the placeholder, gets its remove and selection handlers.
            foreach (var viewModel in AdministratorSelectionControls)
            {
                RegisterEvents(viewModel);
            }

            // Runs again here because the call made while ProgrammingKey was set saw an empty
            // collection.
            UpdateRemoveAdministratorButtonVisibility();

            // The delete command's icon and label follow PageState, so they are refreshed on every
            // PageState change.
            PropertyChanged += (_, e) =>
                               {
                                   switch (e.PropertyName)
                                   {
                                       case nameof(PageState):
                                           UpdateDeleteCommandAppearance();
                                           break;
                                   }
                               };
        }

        /// <summary>
        /// True only for an unrestricted key in which no row has a selection, including when there
        /// are no rows at all.
        /// </summary>
        public bool IsAtLeastOneAdministratorErrorVisible
        {
            get
            {
                if (IsAdministratorListRestricted)
                {
                    return false;
                }

                var visibleSelectors = AdministratorSelectionControls.Any(v => v.SelectedAdministrator != null);
                return !visibleSelectors;
            }
        }

        public bool IsEditingEnabled
        {
            get
            {
                var keyErrorState = ErrorState;

                return keyErrorState switch
                {
                    ProgrammingKeyErrorState.ClearingRetryPostponed or ProgrammingKeyErrorState.ClearingFailed => false,
                    _ => true
                };
            }
        }

        /// <summary>
        /// Label editing is only allowed once the key is Programmed; admin editing is hidden while
        /// clearing has started.
        /// </summary>
        public bool IsLabelEditingEnabled => ProgrammingKey.State == ProgrammingKeyState.Programmed;

        public bool IsAdminEditingVisible => ProgrammingKey.State != ProgrammingKeyState.ClearingStarted;

        public int SerialNumber => ProgrammingKey.SerialNumber;

        /// <summary>
        /// Static so CustomValidation can call it; returns Success or the "use valid format"
        /// message.
        /// </summary>
        public static ValidationResult? IsLabelValid(string label)
        {
            return ProgrammingKeyLabelValidation.IsValidProgrammingKeyLabel(label)
                ? ValidationResult.Success
                : new ValidationResult(ProgrammingKeysStrings.ProgrammingKeyLabeL_UseValidFormat);
        }

        /// <summary>
        /// Empty on this page; PageTitle comes from Label through OnLabelChanged.
        /// </summary>
        public override void UpdatePrimaryLabel(string label)
        {
        }

        /// <summary>
        /// A key still in ProgrammingStarted is treated as failed programming, and one in
        /// ClearingStarted as failed clearing; either state hides the delete command. The two flags
        /// come from the same State, so they are never both true.
        /// </summary>
        public void UpdateProgrammingErrorVisibility()
        {
            var isProgrammingFailed = ProgrammingKey?.State == ProgrammingKeyState.ProgrammingStarted;
            var isClearingFailed = ProgrammingKey?.State == ProgrammingKeyState.ClearingStarted;

            IsDeleteCommandVisible = !isProgrammingFailed && !isClearingFailed;

            switch (isProgrammingFailed, isClearingFailed)
            {
                // No failure: clear ErrorState and show the administrator count text.
                case (false, false):
                    ErrorState = ProgrammingKeyErrorState.None;
                    UpdateAdministratorCountDescription();
                    return;
                // A clearing retry that was already postponed keeps its postponed text instead of
                // going back to ClearingFailed.
                case (_, true) when ErrorState == ProgrammingKeyErrorState.ClearingRetryPostponed:
                    ShowWarningDescription = false;
                    Description = CommonStrings.RetryPostponed;
                    return;
                case (_, true):
                    ErrorState = ProgrammingKeyErrorState.ClearingFailed;
                    ShowWarningDescription = false;
                    Description = CommonStrings.ClearingFailed;
                    return;
            }

            // With label errors or a missing administrator, the validation description set by
            // UpdateAdministratorCountDescription stays in place of the failure text.
            if (HasErrors || IsAtLeastOneAdministratorErrorVisible)
            {
                return;
            }

            // A postponed programming retry keeps RetryPostponed rather than being reset to
            // ProgrammingFailed.
            if (ErrorState == ProgrammingKeyErrorState.RetryPostponed)
            {
                ShowWarningDescription = false;
                Description = CommonStrings.RetryPostponed;
                return;
            }

            ErrorState = ProgrammingKeyErrorState.ProgrammingFailed;
            ShowWarningDescription = false;
            Description = CommonStrings.ProgrammingFailed;
        }

        /// <summary>
        /// Drops rows with no selection. One empty row survives only for an unrestricted key where
        /// nothing is selected. For example, unrestricted rows [empty, empty, A] lose both empty
        /// rows, while [empty, empty] lose only the second.
        /// </summary>
        public void RemoveUnnecessaryEmptyAdministratorSelectors()
        {
            if (AdministratorSelectionControls.Count == 0)
            {
                return;
            }

            var emptySelectors = AdministratorSelectionControls.Where(x => x.SelectedAdministrator == null).ToList();

            if (emptySelectors.Count == 0)
            {
                return;
            }

            var hasAnySelection = AdministratorSelectionControls.Any(x => x.SelectedAdministrator != null);

            var emptySelectorsToRemove = DetermineSelectorsToRemove(emptySelectors, hasAnySelection);

            foreach (var emptySelector in emptySelectorsToRemove)
            {
                // Unsubscribes before removal so a removed row can no longer call into this page.
                UnregisterEvents(emptySelector);
                AdministratorSelectionControls.Remove(emptySelector);
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Two pages count as equal when they share Label and PageId, even if they are different
        /// instances.
        /// </summary>
        public bool Equals(ManageProgrammingKeyPageViewModel other)
        {
            if (other is null)
            {
                return false;
            }

            return ReferenceEquals(this, other) || (other.Label == Label && other.PageId == PageId);
        }

        /// <summary>
        /// Unsubscribing every row stops the rows from calling back into a disposed page.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _pageTitleDebouncer.Dispose();

                foreach (var viewModel in AdministratorSelectionControls)
                {
                    UnregisterEvents(viewModel);
                }
            }
        }

        /// <summary>
        /// Checks in a fixed order: validation errors first, then restricted visibility, then the
        /// normal count text.
        /// </summary>
        internal void UpdateAdministratorCountDescription()
        {
            var selectedCount = AdministratorSelectionControls.Count(x => x.SelectedAdministrator != null);

            var administratorsHaveValidationErrors = HasValidationErrors(selectedCount);

            if (administratorsHaveValidationErrors)
            {
                SetValidationErrorState(selectedCount);
                return;
            }

            if (IsAdministratorListRestricted)
            {
                SetRestrictedVisibilityState(selectedCount);
                return;
            }

            SetNormalVisibilityState(selectedCount);
        }

        private void UpdateDeleteCommandAppearance()
        {
            // A page that is Existing or Updated gets the clear icon and label; any other
            // PageState gets the remove icon and Delete.
            var isClearCommand = PageState is IxneZoControlPageState.Existing or IxneZoControlPageState.Updated;

            DeleteCommandIcon = isClearCommand
                ? "pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/clear.svg"
                : "pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/remove.svg";

            DeleteCommandLabel = isClearCommand
                ? SharedStrings.Clear
                : CommonStrings.Delete;
        }

        /// <summary>
        /// A restricted key, or one with any selection, loses all empty rows. Otherwise the first
        /// empty row is kept; for three empty rows, Skip(1) returns the second and third.
        /// </summary>
        private List<AdministratorSelectionControlViewModel> DetermineSelectorsToRemove(List<AdministratorSelectionControlViewModel> emptySelectors,
                                                                                        bool hasAnySelection)
        {
            switch (hasAnySelection, IsAdministratorListRestricted)
            {
                case (_, true):
                    return emptySelectors;

                case (true, _):
                    return emptySelectors;
            }

            var emptySelectorsToRemove = emptySelectors.Skip(1).ToList();
            return emptySelectorsToRemove;
        }

        private bool HasValidationErrors(int selectedCount)
        {
            // True for label errors, or when nothing is selected and the "at least one" error
            // applies (only on unrestricted keys).
            var administratorsHaveValidationErrors = HasErrors || (selectedCount == 0 && IsAtLeastOneAdministratorErrorVisible);
            return administratorsHaveValidationErrors;
        }

        private void SetValidationErrorState(int selectedCount)
        {
            // A restricted key with zero selections is not treated as missing information. It
            // shows the restricted text with no warning and hides delete; this can be reached here
            // when the label has errors.
            switch (selectedCount, IsAdministratorListRestricted)
            {
                case (0, true):
                    Description = ProgrammingKeysStrings.RestrictedVisibility;
                    ShowWarningDescription = false;
                    IsDeleteCommandVisible = false;

                    return;
            }

            // Every other case shows the "information missing" warning.
            Description = SharedStrings.InformationMissing;
            ShowWarningDescription = true;
        }

        private void SetRestrictedVisibilityState(int selectedCount)
        {
            // Delete is always hidden for restricted keys. With 3 selections, the description is
            // the restricted-count format string filled with 3.
            IsDeleteCommandVisible = false;

            Description = selectedCount switch
                          {
                              0 => ProgrammingKeysStrings.RestrictedVisibility,
                              _ => string.Format(ProgrammingKeysStrings.VisibleAdminCountRestrictedVisibility, selectedCount)
                          };
            ShowWarningDescription = false;
        }

        private void SetNormalVisibilityState(int selectedCount)
        {
            // Exactly one selection uses the singular string; any other count goes into the plural
            // format string.
            Description = selectedCount switch
                          {
                              1 => ProgrammingKeysStrings.ProgrammingKeysPage_ProgrammingKeyAdministrator,
                              _ => string.Format(ProgrammingKeysStrings.ProgrammingKeysPage_ProgrammingKeyAdministrators, selectedCount),
                          };
            ShowWarningDescription = false;
        }

        private void UpdateRemoveAdministratorButtonVisibility()
        {
            // Each row first gets its editability, then its remove button. Hidden admin editing
            // means no button; a restricted key shows it on every row. A single unrestricted row
            // shows it only when something is selected, because removing that row only clears it.
            foreach (var control in AdministratorSelectionControls)
            {
                control.IsEditable = IsAdminEditingVisible;

                switch (IsAdminEditingVisible, IsAdministratorListRestricted, AdministratorSelectionControls.Count)
                {
                    case (false, _, _):
                        control.IsRemoveButtonVisible = false;
                        continue;
                    case (true, true, _):
                        control.IsRemoveButtonVisible = true;
                        continue;
                    case (true, false, 1):
                        control.IsRemoveButtonVisible = control.SelectedAdministrator != null;
                        continue;
                }

                control.IsRemoveButtonVisible = true;
            }
        }

        /// <summary>
        /// Every RegisterEvents call needs a matching UnregisterEvents when the row is removed or
        /// the page is disposed.
        /// </summary>
        private void RegisterEvents(AdministratorSelectionControlViewModel viewModel)
        {
            viewModel.RemoveRequested += AdminControlViewModelOnRemoveRequested;
            viewModel.SelectedAdministratorChanged += AdminControlViewModelOnSelectedAdministratorChanged;
        }

        private void UnregisterEvents(AdministratorSelectionControlViewModel viewModel)
        {
            viewModel.RemoveRequested -= AdminControlViewModelOnRemoveRequested;
            viewModel.SelectedAdministratorChanged -= AdminControlViewModelOnSelectedAdministratorChanged;
        }

        [RelayCommand]
        private void AddAdmin()
        {
            var newAdministratorSelectionControlViewModel = new AdministratorSelectionControlViewModel();

            var viewModel = newAdministratorSelectionControlViewModel;

            var availableAdministrators = AvailableAdministrators;

            // The new row may choose from the page list minus every administrator already selected
            // in any row.
            viewModel.AvailableAdministrators = availableAdministrators.Except(AdministratorSelectionControls.Where(x => x.SelectedAdministrator != null)
                                                                                                              .Select(x => x.SelectedAdministrator))
                                                                       .ToObservableCollection();


            RegisterEvents(viewModel);

            AdministratorSelectionControls.Add(viewModel);

            // A new row raises the row count, which can make the remove button appear on a
            // previously single row.
            UpdateRemoveAdministratorButtonVisibility();

            if (PageState == IxneZoControlPageState.Existing)
            {
                PageState = IxneZoControlPageState.Updated;
            }
        }

        /// <summary>
        /// Ignores senders that are not selector rows. A selected administrator is returned to
        /// every other row's pool and to the page list before the row goes.
        /// </summary>
        private void AdminControlViewModelOnRemoveRequested(object? sender, EventArgs e)
        {
            if (sender is not AdministratorSelectionControlViewModel selectionControlViewModel)
            {
                return;
            }

            if (selectionControlViewModel.SelectedAdministrator != null)
            {
                AdministratorSelectionControls.Where(x => x != selectionControlViewModel)
                                              .ToList()
                                              .ForEach(x => x.AvailableAdministrators.Add(selectionControlViewModel.SelectedAdministrator));

                AvailableAdministrators.Add(selectionControlViewModel.SelectedAdministrator);
            }

            // Restricted keys, or lists with several rows, lose the row. A lone unrestricted row
            // is cleared instead, so at least one selector remains.
            if (IsAdministratorListRestricted || AdministratorSelectionControls.Count > 1)
            {
                AdministratorSelectionControls.Remove(selectionControlViewModel);
                UnregisterEvents(selectionControlViewModel);
            }
            else if (AdministratorSelectionControls.Count == 1)
            {
                selectionControlViewModel.SelectedAdministrator = null;
            }

            if (PageState == IxneZoControlPageState.Existing)
            {
                PageState = IxneZoControlPageState.Updated;
            }

            // Removal can change the row count and the selection count, so buttons, description
            // and the "at least one" error are all refreshed.
            UpdateRemoveAdministratorButtonVisibility();
            UpdateAdministratorCountDescription();
            OnPropertyChanged(nameof(IsAtLeastOneAdministratorErrorVisible));
        }

        /// <summary>
        /// Keeps the pools in step when a row's pick changes. On a swap, the old administrator goes
        /// back to the other rows and the page list, and the new one is taken out of both. The
        /// selection count stays the same, so nothing else is refreshed.
        /// </summary>
        private void AdminControlViewModelOnSelectedAdministratorChanged(object? sender,
                                                                         (AdministratorInformationViewModel? newSelectedAdministrator,
                                                                             AdministratorInformationViewModel? oldSelectedAdministrator)
                                                                             args)
        {
            if (sender is not AdministratorSelectionControlViewModel selectionControlViewModel)
            {
                return;
            }

            if (args.newSelectedAdministrator != null)
            {
                if (args.oldSelectedAdministrator != null)
                {
                    AdministratorSelectionControls.Where(x => x != selectionControlViewModel)
                                                  .ToList()
                                                  .ForEach(x => x.AvailableAdministrators.Add(args.oldSelectedAdministrator));

                    AdministratorSelectionControls.Where(x => x != selectionControlViewModel)
                                                  .ToList()
                                                  .ForEach(x => x.AvailableAdministrators.Remove(args.newSelectedAdministrator));

                    AvailableAdministrators.Remove(args.newSelectedAdministrator);
                    AvailableAdministrators.Add(args.oldSelectedAdministrator);
                }
                else
                {
                    // A first pick on an empty row takes the administrator out of the other rows
                    // and the page list. Because the selection count goes up, buttons, description
                    // and the error flag are refreshed.
                    AdministratorSelectionControls.Where(x => x != selectionControlViewModel)
                                                  .ToList()
                                                  .ForEach(x => x.AvailableAdministrators.Remove(args.newSelectedAdministrator));

                    AvailableAdministrators.Remove(args.newSelectedAdministrator);

                    UpdateRemoveAdministratorButtonVisibility();
                    UpdateAdministratorCountDescription();
                    OnPropertyChanged(nameof(IsAtLeastOneAdministratorErrorVisible));
                }
            }

            if (PageState == IxneZoControlPageState.Existing)
            {
                PageState = IxneZoControlPageState.Updated;
            }
        }

        /// <summary>
        /// Helper text and the Updated state change at once, but PageTitle is only set once the
        /// debouncer fires with the latest value.
        /// </summary>
        partial void OnLabelChanged(string value)
        {
            LabelHelperText = !string.IsNullOrEmpty(value) ? string.Empty : CommonStrings.Required;
            if (PageState == IxneZoControlPageState.Existing)
            {
                PageState = IxneZoControlPageState.Updated;
            }

            _pageTitleDebouncer.Debounce(() => PageTitle = value);
        }

        /// <summary>
        /// Row editability and remove buttons depend on the key's State through
        /// IsAdminEditingVisible.
        /// </summary>
        partial void OnProgrammingKeyChanged(ProgrammingKey value)
        {
            UpdateRemoveAdministratorButtonVisibility();
        }

        [RelayCommand]
        private void PostponeProgrammingFailed()
        {
            // ErrorState is set before the refresh so that UpdateProgrammingErrorVisibility keeps
            // the RetryPostponed text. An Updated or Deleted page then returns to Existing.
            ErrorState = ProgrammingKeyErrorState.RetryPostponed;

            UpdateProgrammingErrorVisibility();

            if (PageState is IxneZoControlPageState.Updated or IxneZoControlPageState.Deleted)
            {
                PageState = IxneZoControlPageState.Existing;
            }
        }

        [RelayCommand]
        private void UndoPostponeProgrammingFailed()
        {
            // Restores ProgrammingFailed so the refresh shows the failure text again, then marks
            // an Existing page as Updated.
            ErrorState = ProgrammingKeyErrorState.ProgrammingFailed;
            UpdateProgrammingErrorVisibility();
            if (PageState == IxneZoControlPageState.Existing)
            {
                PageState = IxneZoControlPageState.Updated;
            }
        }

        [RelayCommand]
        private void PostponeClearingFailed()
        {
            // The refresh's guarded ClearingStarted case keeps this state; PageState is left
            // unchanged.
            ErrorState = ProgrammingKeyErrorState.ClearingRetryPostponed;
            UpdateProgrammingErrorVisibility();
        }

        [RelayCommand]
        private void UndoPostponeClearingFailed()
        {
            // With ErrorState back at ClearingFailed, the guarded case no longer matches, so the
            // refresh shows the clearing-failed text.
            ErrorState = ProgrammingKeyErrorState.ClearingFailed;
            UpdateProgrammingErrorVisibility();
        }
    }
}
