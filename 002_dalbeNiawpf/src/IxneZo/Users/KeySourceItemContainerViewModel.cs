/*
 * Keeps the key sources selected for one key and derives from them the locks the key reaches, a
 * per-source lock breakdown and a validity state. Each change to SelectedKeyItems raises
 * CollectionChanged, which runs SelectedKeySourcesUpdated: locks are recomputed through
 * PopulateLocks and the AllLocks change handler, the selection is validated, and KeySourcesChanged
 * is raised. Bulk loading detaches that handler, adds items filtered by key type, and recomputes
 * locks once before reattaching it. Validation also reruns when a RoleValidityPeriodChangedMessage
 * names a selected role, and Dispose unregisters from the messenger.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Application.Roles;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Roles;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class KeySourceItemContainerViewModel : ObservableValidatorBase, IDisposable
{
    private readonly IMessenger _messenger;
    [ObservableProperty] private bool _isEnabled = true;
    [ObservableProperty] private bool _isValid = true;
    [ObservableProperty] private string _validationErrorMessage = string.Empty;
    [ObservableProperty] private bool _isLockListVisible;
    /// <summary>
    /// Assigned only from OnAllLocksChanged, as a copy of AllLocks or an empty list.
    /// </summary>
    [ObservableProperty] private ICollection<string> _locks = new List<string>();
    [ObservableProperty] private ICollection<LocksBySourceViewModel> _locksBySource = new List<LocksBySourceViewModel>();

    /// <summary>
    /// Distinct union of the locks of every selected item, set by PopulateLocks; its change handler
    /// rebuilds Locks and LocksBySource.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowLocksButtonText))]
    [NotifyPropertyChangedFor(nameof(LockCount))]
    private ObservableCollection<string> _allLocks = [];

    [ObservableProperty] private bool _isShowAccessExpanded;
    [ObservableProperty] private bool _isShowLocksBySourceEnabled;
    [ObservableProperty] private bool _isSharedRoleWarningVisible;

    private readonly string _sharedBy = string.Empty;

    private readonly BlockingState _blockingState;
    private readonly KeyProgrammingState _programmingState;
    private readonly Guid _keyId;
    private readonly ObservableCollection<KeySourceItem> _selectedKeyItems;
    private readonly KeyType _keyType;

    public KeySourceItemContainerViewModel(Guid keyId, BlockingState fobBlockingState,
        KeyProgrammingState keyFobProgrammingState, KeyType keyType, IMessenger messenger)
    {
        _messenger = messenger;
        _blockingState = fobBlockingState;
        _programmingState = keyFobProgrammingState;
        _keyId = keyId;
        _selectedKeyItems = [];
        SelectedKeyItems.CollectionChanged += SelectedKeyItemsOnCollectionChanged;
        _keyType = keyType;
        // Stays registered until Dispose calls UnregisterAll.
        _messenger.Register<RoleValidityPeriodChangedMessage>(this, OnRoleValidityPeriodChanged);
    }

    /// <summary>
    /// Raised at the end of SelectedKeySourcesUpdated; with several subscribers only the last
    /// handler's task is awaited.
    /// </summary>
    internal event Func<Task>? KeySourcesChanged;

    internal event Func<Task>? PhoneKeySourcesInitialized;

    public string SharedBy => _sharedBy;

    /// <summary>
    /// Reads Locks, not AllLocks, so it depends on OnAllLocksChanged having reassigned Locks.
    /// </summary>
    public int LockCount => Locks.Count;

    public string ShowLocksButtonText => $"{UsersStrings.ShowWhereKeyHasAccess} ({LockCount})";

    public BlockingState BlockingState => _blockingState;

    public KeyProgrammingState ProgrammingState => _programmingState;

    public Guid KeyId => _keyId;

    public ObservableCollection<KeySourceItem> SelectedKeyItems => _selectedKeyItems;

    public bool ShowEmptyMessage => SelectedKeyItems.Count == 0;

    public KeyType KeyType => _keyType;

    /// <summary>
    /// Role types not listed here fall back to the Unknown text.
    /// </summary>
    private static string RoleTypeToUserFriendlyText(RoleType roleType) => roleType switch
    {
        RoleType.MainUser => CommonStrings.MainUser,
        RoleType.Basic => JaldaTra.Shared.SharedStrings.Role,
        RoleType.Private => JaldaTra.Shared.SharedStrings.PrivatePremises,
        RoleType.SharedAccess => CommonStrings.SharedAccess,
        _ => JaldaTra.Shared.SharedStrings.Unknown
    };

    /// <summary>
    /// Hiding the lock list also collapses the expanded access view.
    /// </summary>
    partial void OnIsLockListVisibleChanged(bool value)
    {
        if (value)
        {
            return;
        }

        IsShowAccessExpanded = false;
    }

    /// <summary>
    /// An empty lock list collapses the access view and turns off the by-source view; a non-empty
    /// one leaves both as they are.
    /// </summary>
    partial void OnLocksChanged(ICollection<string> value)
    {
        if (value.Any())
        {
            return;
        }

        IsShowAccessExpanded = false;
        IsShowLocksBySourceEnabled = false;
    }

    partial void OnAllLocksChanged(ObservableCollection<string> value)
    {
        if (value.Any())
        {
            // Snapshot of the selection order by role, used to order the per-source groups; for
            // repeated role ids IndexOf returns the first position, so selecting roles A then B
            // puts A's group first.
            List<Guid> sorting = [..SelectedKeyItems.Select(i => i.RoleId)];
            Locks = value.ToObservableCollection();
            // One group per selected item, its locks deduplicated within the item, labelled with
            // the role type's display text.
            LocksBySource = SelectedKeyItems
                .Select(locksGroupedBySource => new LocksBySourceViewModel(locksGroupedBySource.Name,
                    RoleTypeToUserFriendlyText(locksGroupedBySource.RoleType), locksGroupedBySource.RoleId,
                    locksGroupedBySource.Locks.Distinct().ToObservableCollection(),
                    locksGroupedBySource.SharedBy))
                .OrderBy(locksBySource => sorting.IndexOf(locksBySource.SourceId))
                .ToObservableCollection();
        }
        else
        {
            Locks = new List<string>();
            LocksBySource = new List<LocksBySourceViewModel>();
        }
    }

    /// <summary>
    /// Called for every CollectionChanged on the selection; refreshes bindings, locks and validity
    /// before notifying KeySourcesChanged subscribers.
    /// </summary>
    public async Task SelectedKeySourcesUpdated()
    {
        OnPropertyChanged(nameof(ShowEmptyMessage));
        OnPropertyChanged(nameof(SelectedKeyItems));
        await PopulateLocks();
        OnPropertyChanged(nameof(SelectedKeyItems));
        Validate();

        if (KeySourcesChanged is not null)
        {
            await KeySourcesChanged();
        }
    }

    public void Dispose()
    {
        _messenger.UnregisterAll(this);
    }

    internal async Task PopulateSelectedKeySourceItems(IEnumerable<KeySourceItem> keySourceItems)
    {
        // Detached so each Add below does not run a full update; it is reattached after the single
        // PopulateLocks call.
        SelectedKeyItems.CollectionChanged -= SelectedKeyItemsOnCollectionChanged;

        if (KeyType == KeyType.KeyFob)
        {
            // Fob keys also accept shared-role sources. Phone keys take only private-premise and user-role
            // sources.
            foreach (KeySourceItem keySourceItem in keySourceItems.Where(item =>
                         !SelectedKeyItems.Contains(item) &&
                         item.Type is KeySourceItemType.PrivatePremise or KeySourceItemType.UserRole
                             or KeySourceItemType.SharedRole))
            {
                // The Contains check runs as the loop goes, so an item repeated in the input is
                // added only once.
                SelectedKeyItems.Add(keySourceItem);
            }
        }
        else
        {
            // Phone keys skip shared-role sources.
            foreach (KeySourceItem keySourceItem in keySourceItems.Where(item =>
                         !SelectedKeyItems.Contains(item) &&
                         item.Type is KeySourceItemType.PrivatePremise or KeySourceItemType.UserRole))
            {
                SelectedKeyItems.Add(keySourceItem);
            }
        }

        // Raised after items are added but before locks are recomputed.
        if (PhoneKeySourcesInitialized is not null)
        {
            await PhoneKeySourcesInitialized();
        }

        await PopulateLocks();
        SelectedKeyItems.CollectionChanged += SelectedKeyItemsOnCollectionChanged;
    }

    /// <summary>
    /// Adds here run with the CollectionChanged handler attached, so each Add triggers its own
    /// update.
    /// </summary>
    internal async Task AddKeySourceItems(ICollection<KeySourceItem> keySourceItems, bool includeSharedAccesses)
    {
        if (includeSharedAccesses)
        {
            foreach (KeySourceItem keySourceItem in keySourceItems.Where(item =>
                         !SelectedKeyItems.Contains(item) &&
                         item.Type is KeySourceItemType.PrivatePremise or KeySourceItemType.UserRole
                             or KeySourceItemType.SharedRole))
            {
                SelectedKeyItems.Add(keySourceItem);
            }
        }
        else
        {
            foreach (KeySourceItem keySourceItem in keySourceItems.Where(item =>
                         !SelectedKeyItems.Contains(item) &&
                         item.Type is KeySourceItemType.PrivatePremise or KeySourceItemType.UserRole))
            {
                SelectedKeyItems.Add(keySourceItem);
            }
        }

        // Items already added are skipped there; for a key fob, shared-role items left out when
        // includeSharedAccesses is false are still added by this call.
        await PopulateSelectedKeySourceItems(keySourceItems);
    }

    private void OnRoleValidityPeriodChanged(object recipient, RoleValidityPeriodChangedMessage message)
    {
        // Revalidate only when the changed role is part of this key's selection.
        if (SelectedKeyItems.Any(item => item.RoleId == message.RoleId))
        {
            Validate();
        }
    }

    /// <summary>
    /// Fire-and-forget bridge from the synchronous collection event to the async update.
    /// </summary>
    private async void SelectedKeyItemsOnCollectionChanged(object? sender,
        System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        await SelectedKeySourcesUpdated();
    }

    private async Task PopulateLocks()
    {
        // Reset first so the warning shows only while a shared-role source remains selected.
        IsSharedRoleWarningVisible = false;
        List<string> locks = SelectedKeyItems.SelectMany(o => o.Locks).ToList();
        if (SelectedKeyItems.Where(o => o.Type == KeySourceItemType.SharedRole).Any())
        {
            IsSharedRoleWarningVisible = true;
        }

        // Assigning a new collection fires OnAllLocksChanged even when the contents are unchanged.
        AllLocks = locks.Distinct().ToObservableCollection();
    }

    [RelayCommand]
    private void ExpandLocks()
    {
        IsShowAccessExpanded = !IsShowAccessExpanded;
    }

    /// <summary>
    /// Sets IsValid and ValidationErrorMessage from the selection; the first matching case wins.
    /// </summary>
    private void Validate()
    {
        List<KeySourceItem> roleKeySourceItems =
            SelectedKeyItems
                .Where(item => item.Type is KeySourceItemType.PrivatePremise or KeySourceItemType.UserRole
                    or KeySourceItemType.SharedRole)
                .ToList();
        // True when all role sources share equal validity periods by ValidityPeriodComparer, or
        // when there are none (zero groups).
        bool distinctPeriod = roleKeySourceItems
            .GroupBy(item => item.ValidityPeriods, new ValidityPeriodComparer())
            .Count() <= 1;

        switch (KeyType)
        {
            case KeyType.PhoneKey when roleKeySourceItems.Any(item => item.ValidityPeriods.Count > 1):
                ValidationErrorMessage = UsersStrings.EachSourceCanOnlyHaveOneValidityPeriod;
                IsValid = false;
                break;
            case KeyType.PhoneKey when !distinctPeriod:
                ValidationErrorMessage = UsersStrings.AllSourcesMustHaveTheSameValidityPeriod;
                IsValid = false;
                break;
            // An empty phone-key selection passes both earlier cases, since distinctPeriod is true
            // with zero groups, and lands here: invalid with no message. A key fob is always
            // valid.
            case not KeyType.KeyFob when SelectedKeyItems.Count == 0:
                ValidationErrorMessage = string.Empty;
                IsValid = false;
                break;
            default:
                ValidationErrorMessage = string.Empty;
                IsValid = true;
                break;
        }
    }

    [RelayCommand]
    private void RemoveSelectedKeySourceItem(KeySourceItem param)
    {
        // Shared-role sources cannot be removed by this command.
        if (param.Type == KeySourceItemType.SharedRole)
        {
            return;
        }

        SelectedKeyItems.Remove(param);
        // Sent after removal; the Remove above already triggered the local update through
        // CollectionChanged.
        _messenger.Send(new SelectedPhoneKeySourceItemsChangedMessage(param.RoleId, KeyId, true));
    }
}
