/*
 * Edits private-premises settings for one premise or several at once. An initialize method loads
 * each premise's locks from the lock repository and fills the lock display names, the min/max lock
 * counts and a role selector; single edit also builds a lock selector. The view model listens to
 * that selector's LockCountChanged event and re-raises TotalLocksCount and ShowNoLocksText from
 * it. The lock-programming warning is worked out from each premise's private role before the locks
 * load. Both initialize methods hold IsInitializing true while they run and finish by setting
 * PageState to Existing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using JaldaTra.Shared.Users;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises;

public partial class PrivatePremisesEditorViewModel : ObservableValidatorBase
{
    /// <summary>
    /// Queried once per premise id for the locks stored against that premise.
    /// </summary>
    private readonly ILockRepository _lockQueries;

    public PrivatePremisesEditorViewModel(ILockRepository lockQueries)
    {
        _lockQueries = lockQueries;
    }

    /// <summary>
    /// Raised only when TagAsPrivatePremises receives false; a handler must react to it, because
    /// the checkbox itself is reset to checked.
    /// </summary>
    public event EventHandler TaggedAsNonPrivate;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(TotalLocksCount))]
    private ObservableCollection<string> _lockNames = [];

    [ObservableProperty]
    private bool _isLockProgrammingWarningTextVisible;

    [ObservableProperty]
    private string _lockProgrammingWarningText = string.Empty;

    [ObservableProperty]
    private string _lockProgrammingWarningTooltip = string.Empty;

    [ObservableProperty]
    [TrackForChanges]
    private bool _isChecked = true;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LockConfusingDescription))]
    private int _maxLockCount;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LockConfusingDescription))]
    private int _minLockCount;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowNoLocksText))]
    [NotifyPropertyChangedFor(nameof(IsSinglePremiseSelected))]
    [NotifyPropertyChangedFor(nameof(TotalLocksCount))]
    private ObservableCollection<PrivatePremiseViewModel> _privatePremises = [];

    [ObservableProperty]
    private PrivatePremisesRoleSelectorViewModel _privatePremisesRoleSelector;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowNoLocksText))]
    [NotifyPropertyChangedFor(nameof(TotalLocksCount))]
    private PrivatePremisesLockSelectorViewModel _privatePremisesLockSelector;

    [ObservableProperty]
    private bool _isInitializing;

    /// <summary>
    /// Moves the LockCountChanged subscription from the old selector to the new one, so a replaced
    /// selector stops raising notifications here. Setting it to null, as multi-edit does, only
    /// unsubscribes.
    /// </summary>
    partial void OnPrivatePremisesLockSelectorChanged(PrivatePremisesLockSelectorViewModel oldValue, PrivatePremisesLockSelectorViewModel newValue)
    {
        if (oldValue is not null)
        {
            oldValue.LockCountChanged -= OnLockCountChanged;
        }

        if (newValue is not null)
        {
            newValue.LockCountChanged += OnLockCountChanged;
        }
    }

    /// <summary>
    /// With MinLockCount 2 and MaxLockCount 5 the range "2-5" is inserted into LockRangeSelection;
    /// with both at 3 only "3" is inserted.
    /// </summary>
    public string LockConfusingDescription
    {
        get
        {
            if (MinLockCount != MaxLockCount)
            {
                return string.Format(ManagePrivatePremisesStrings.LockRangeSelection, $"{MinLockCount}-{MaxLockCount}");
            }
            else
            {
                return string.Format(ManagePrivatePremisesStrings.LockRangeSelection, $"{MinLockCount}");
            }
        }
    }

    public bool IsSinglePremiseSelected => PrivatePremises.Count == 1;

    /// <summary>
    /// Counts the distinct ids of belonging locks whose display name is not in LockNames, then does
    /// the same for external locks and adds LockNames.Count. For example, with 2 names, unlisted
    /// belonging ids {1, 1, 4} and no external locks, the total is 2 + 2 + 0 = 4. An id found in
    /// both sources is counted once in each sum.
    /// </summary>
    public int TotalLocksCount => PrivatePremises
        .SelectMany(x => x.GetBelonginglocks())
        .Where(x => !LockNames.Contains(x.GetDisplayName()))
        .Select(x => x.Id)
        .Distinct().Count() + PrivatePremises
        .SelectMany(x => x.GetExternalLocks())
        .Where(x => !LockNames.Contains(x.GetDisplayName()))
        .Select(x => x.Id)
        .Distinct()
        .Count() + LockNames.Count;

    /// <summary>
    /// With no lock selector, as in multi-edit, the null-conditional Any() yields null and the
    /// comparison is false, so this text shows only in single edit with nothing counted or
    /// assigned.
    /// </summary>
    public bool ShowNoLocksText
    {
        get
        {
            return TotalLocksCount == 0 && PrivatePremisesLockSelector?.AssignedLocks.Any() == false && LockNames.Count == 0;
        }
    }

    /// <summary>
    /// A premise with no PrivateRole uses its own belonging locks in place of the fetched list;
    /// otherwise the fetched list is returned unchanged.
    /// </summary>
    private static List<LockSummary> FilterLocksToPersistedPrivatePremises(PrivatePremiseViewModel privatePremise, List<LockSummary> locksByPremises)
    {
        var isChanged = privatePremise.PrivateRole is null;
        return isChanged
            ? privatePremise.GetBelonginglocks()
            : locksByPremises;
    }

    /// <summary>
    /// A placement code "A1" and the name "Door" give "A1, Door"; a null or empty placement code
    /// gives just the name.
    /// </summary>
    private static string GetFormattedLockName(LockSummary @lock) => string.IsNullOrEmpty(@lock.GetPlacementCode())
      ? @lock.Name
      : @lock.GetPlacementCode() + ", " + @lock.Name;

    public async Task InitializeMultiEdit(List<PrivatePremiseViewModel> privatePremises, List<UserRoleItemViewModel> allAvailableUserRoles)
    {
        IsInitializing = true;
        // Clearing the selector first also unsubscribes the earlier selector's event, and it
        // leaves no selector in multi-edit.
        PrivatePremisesLockSelector = null;
        PrivatePremises = privatePremises.ToObservableCollection();
        ShowPossibleLockProgrammingWarning(PrivatePremises, false);

        // The repository queries run concurrently. Each one stores ExistingLocks on its premise
        // before that premise's list is built from external locks plus the filtered locks, with
        // duplicates removed.
        var locksRaw = await Task.WhenAll(privatePremises.Select(async (premise) =>
        {
            premise.ExistingLocks = (await _lockQueries.GetLockIdentifiers(premise.Id)).Cast<LockSummary>().ToList();
            var locksfiltered = FilterLocksToPersistedPrivatePremises(premise, premise.ExistingLocks);
            return premise.GetExternalLocks()
                .Concat(locksfiltered)
                .Distinct()
                .ToList();
        }));

        // With an empty premise list, the counts and LockNames keep their previous values.
        if (locksRaw.Length != 0)
        {
            // For per-premise lists of 2 and 4 locks, MinLockCount is 2 and MaxLockCount is 4.
            MinLockCount = locksRaw.Min(x => x.Count);
            MaxLockCount = locksRaw.Max(x => x.Count);
            var locks = locksRaw.SelectMany(x => x).ToList();
            LockNames = locks
                .Select(GetFormattedLockName)
                .Distinct()
                .ToObservableCollection();
        }

        InitializeRoleSelector(allAvailableUserRoles);

        IsInitializing = false;
        PageState = IxneZoControlPageState.Existing;
    }

    /// <summary>
    /// Single edit shows only the filtered stored locks in LockNames, with no external locks and no
    /// de-duplication. The lock selector is offered only the locks whose ids do not already belong
    /// to the premise.
    /// </summary>
    public async Task InitializeSingleEdit(PrivatePremiseViewModel privatePremise, List<UserRoleItemViewModel> allAvailableUserRoles, List<LockSummary> locks)
    {
        IsInitializing = true;
        PrivatePremises = new List<PrivatePremiseViewModel>() { privatePremise }.ToObservableCollection();
        ShowPossibleLockProgrammingWarning(PrivatePremises, true);

        privatePremise.ExistingLocks = (await _lockQueries.GetLockIdentifiers(privatePremise.Id)).Cast<LockSummary>().ToList();
        LockNames = FilterLocksToPersistedPrivatePremises(privatePremise, privatePremise.ExistingLocks)
            .Select(GetFormattedLockName)
            .ToObservableCollection();
        PrivatePremisesLockSelector = new PrivatePremisesLockSelectorViewModel(
            privatePremise, locks
                .Where(x => !privatePremise.GetBelonginglocks()
                .Select(y => y.Id)
                .Contains(x.Id))
                .ToList());

        InitializeRoleSelector(allAvailableUserRoles);

        IsInitializing = false;
        PageState = IxneZoControlPageState.Existing;
    }

    /// <summary>
    /// The lock count lives in the selector, so both derived properties are re-raised whenever it
    /// changes.
    /// </summary>
    private void OnLockCountChanged(object sender, EventArgs e)
    {
        OnPropertyChanged(nameof(TotalLocksCount));
        OnPropertyChanged(nameof(ShowNoLocksText));
    }

    private void InitializeRoleSelector(List<UserRoleItemViewModel> allAvailableUserRoles)
    {
        // Refresh reads PrivatePremises, so it must run after that collection has been assigned.
        PrivatePremisesRoleSelector = new(allAvailableUserRoles);
        PrivatePremisesRoleSelector.Refresh(PrivatePremises.ToList());
    }

    [RelayCommand]
    private void AddLock()
    {
        // Does nothing in multi-edit, where the selector is null, but the notification is still
        // raised.
        PrivatePremisesLockSelector?.AddLock();
        OnPropertyChanged(nameof(ShowNoLocksText));
    }

    [RelayCommand]
    private void TagAsPrivatePremises(bool? isChecked)
    {
        // A null value is handled like true, and no event is raised.
        switch (isChecked)
        {
            case false:
                TaggedAsNonPrivate?.Invoke(this, EventArgs.Empty);
                break;
            default:
                break;
        }

        IsChecked = true;
    }

    /// <summary>
    /// The warning is hidden first. It stays hidden when every premise has the mobile role-lock
    /// programming permission or has no private role, and a null permission result counts as not
    /// allowed. With several premises, it is fully restricted when no role-holding premise has the
    /// permission and partly restricted otherwise.
    /// </summary>
    private void ShowPossibleLockProgrammingWarning(ObservableCollection<PrivatePremiseViewModel> privatePremises, bool isSinglePremiseSelected)
    {
        IsLockProgrammingWarningTextVisible = false;
        if (privatePremises.All(p => p.HasPrivateRoleGivenPermissionAllowed(PermissionType.CanProgramRoleLocksMobile) == true || p.PrivateRole is null))
        {
            return;
        }

        switch (isSinglePremiseSelected)
        {
            case true:
                LockProgrammingWarningText = ManagePrivatePremisesStrings.ProgrammingRestricted;
                LockProgrammingWarningTooltip = ManagePrivatePremisesStrings.ProgrammingRestricted_SingleSelection_Tooltip;
                IsLockProgrammingWarningTextVisible = true;
                break;
            default:
                if (privatePremises.Where(p => p.PrivateRole is not null).All(p => p.HasPrivateRoleGivenPermissionAllowed(PermissionType.CanProgramRoleLocksMobile) != true))
                {
                    LockProgrammingWarningText = ManagePrivatePremisesStrings.ProgrammingRestricted;
                    LockProgrammingWarningTooltip = ManagePrivatePremisesStrings.ProgrammingRestricted_MultiSelection_Tooltip;
                    IsLockProgrammingWarningTextVisible = true;
                }
                else
                {
                    LockProgrammingWarningText = ManagePrivatePremisesStrings.ProgrammingPartlyRestricted;
                    LockProgrammingWarningTooltip = ManagePrivatePremisesStrings.ProgrammingPartlyRestricted_Tooltip;
                    IsLockProgrammingWarningTextVisible = true;
                }

                break;
        }
    }
}
