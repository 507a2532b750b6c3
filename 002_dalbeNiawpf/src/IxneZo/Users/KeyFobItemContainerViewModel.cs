using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;
using JaldaTra.Application.Blocklists;
using JaldaTra.Application.Keys;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
///     Represents a view model for a keyfob item container.
/// </summary>
public partial class KeyFobItemContainerViewModel : ObservableValidatorBase, IDisposable
{
    /// <summary>
    ///     Gets or sets the keyfob add user role queries.
    /// </summary>
    private readonly IRoleRepository _roleQueries;

    /// <summary>
    ///     Gets or sets the keyfob add user blocklists queries.
    /// </summary>
    private readonly IBlocklistQueries _blocklistsQueries;

    /// <summary>
    ///     The messenger used to communicate with other view models.
    /// </summary>
    private readonly IMessenger _messenger;

    /// <summary>
    ///     The value returned by <see cref="IsKeyActive" />.
    /// </summary>
    private readonly bool _isKeyFobReadOnly;

    /// <summary>
    ///     The key type of the keyfob.
    /// </summary>
    private readonly KeyType _keyType;

    /// <summary>
    ///     Gets or sets a value indicating whether the view model is still initializing.
    /// </summary>
    private bool _isInitializing = true;

    /// <summary>
    ///     Gets or sets the collection of blocklist groups.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<BlocklistGroupSelectionViewModel> _blocklistGroups = [];

    /// <summary>
    ///     Gets whether the explanation text is visible.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(KeyBlockingGroupExpandedText))]
    private bool _isKeyBlockingGroupExplanationVisible;

    /// <summary>
    ///     Gets the label for the show locks button.
    /// </summary>
    [ObservableProperty]
    private string _showLocksButtonText = string.Empty;

    /// <summary>
    ///     Gets whether the actions to perform on a key container is visible.
    /// </summary>
    [ObservableProperty]
    private bool _isShowAccessExpanded;

    /// <summary>
    ///     Gets or sets a value indicating whether the keyfob has been deleted.
    /// </summary>
    [ObservableProperty]
    private bool _isKeyFobDeleted;

    /// <summary>
    ///     Gets or sets a value indicating whether the keyfob has been cleared.
    /// </summary>
    [ObservableProperty]
    private bool _isKeyFobCleared;

    /// <summary>
    ///     Gets or sets a value indicating whether the keyfob is being edited.
    /// </summary>
    [ObservableProperty]
    private bool _isKeyFobEdited;

    /// <summary>
    ///     Gets or sets a value indicating whether the key source item container is enabled.
    /// </summary>
    [ObservableProperty]
    private bool _isKeySourceItemContainerEnabled;

    /// <summary>
    ///     Gets or sets the selected roles for the current keyfob.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<RoleWithValidityPeriod> _selectedRoles = [];

    /// <summary>
    ///     Gets or sets a value indicating whether the save keyfob as a draft option is visible to the user.
    /// </summary>
    [ObservableProperty]
    private bool _isSaveDraftRadioButtonVisible;

    /// <summary>
    ///     Gets or sets a value indicating whether the keep current state option is visible to the user.
    /// </summary>
    [ObservableProperty]
    private bool _isKeepCurrentStateRadioButtonVisible;

    /// <summary>
    ///     Gets or sets a value indicating whether the program keyfob via push notification option is visible to the user.
    /// </summary>
    [ObservableProperty]
    private bool _isProgramKeyOtaRadioButtonVisible;

    /// <summary>
    ///     Gets or sets a value indicating whether the program keyfob with NFC option is visible to the user.
    /// </summary>
    [ObservableProperty]
    private bool _isProgramKeyRadioButtonVisible;

    /// <summary>
    ///     Gets or sets a value indicating whether the save keyfob as a draft option is selected.
    /// </summary>
    [ObservableProperty]
    private bool _isSaveDraftSelected;

    /// <summary>
    ///     Gets or sets a value indicating whether the keep current state option is selected.
    /// </summary>
    [ObservableProperty]
    private bool _isKeepCurrentStateSelected;

    /// <summary>
    ///     Gets or sets a value indicating whether the program keyfob via push notification option is selected.
    /// </summary>
    [ObservableProperty]
    private bool _isProgramKeyOtaSelected;

    /// <summary>
    ///     Gets or sets a value indicating whether the program keyfob with NFC option is selected.
    /// </summary>
    [ObservableProperty]
    private bool _isProgramKeySelected;

    /// <summary>
    ///     Gets or sets a value indicating whether the delete keyfob control button is visible to the user.
    /// </summary>
    [ObservableProperty]
    private bool? _isKeyFobDeleteButtonVisible;

    /// <summary>
    ///     Gets or sets a value indicating whether the memory is full.
    /// </summary>
    [ObservableProperty]
    private bool _isMemoryFull;

    /// <summary>
    ///     Gets or sets a value indicating whether the key selection field should be visible.
    /// </summary>
    [ObservableProperty]
    private bool _isKeyActionSelectionVisible;

    /// <summary>
    ///     Gets or sets a value indicating whether the clear keyfob control button is visible to the user.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsKeyFobDeleteButtonVisible))]
    private bool? _isKeyFobClearButtonVisible;

    /// <summary>
    ///     Gets or sets a value indicating whether the keyfob will be cleared on programming.
    /// </summary>
    [ObservableProperty]
    private bool _isKeyFobSetToBeCleared;

    /// <summary>
    ///     Gets or sets a value indicating whether the header is visible.
    /// </summary>
    [ObservableProperty]
    private bool _isKeyContainerHeaderVisible;

    /// <summary>
    ///     Gets or sets a value indicating whether the container is visible.
    /// </summary>
    [ObservableProperty]
    private bool _isKeyContainerVisible;

    /// <summary>
    ///     Gets or sets a value indicating whether the keyfob actions are enabled.
    /// </summary>
    [ObservableProperty]
    private bool _isKeyFobActionsEnabled;

    /// <summary>
    ///     Gets or sets the memory usage percentage of the keyfob.
    /// </summary>
    [ObservableProperty]
    private double _memoryUsagePercentage;

    /// <summary>
    ///     Gets or sets the memory limit percentage of the keyfob.
    /// </summary>
    [ObservableProperty]
    private double _memoryLimitPercentage;

    /// <summary>
    ///     Gets the collection of read-only locks for the current keyfob.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<string> _locks;

    /// <summary>
    ///     Gets or sets the number of locks.
    /// </summary>
    [ObservableProperty]
    private int _lockCount;

    /// <summary>
    ///     Gets the desired keyfob state.
    /// </summary>
    [ObservableProperty]
    private KeyProgrammingState _keyState;

    /// <summary>
    ///     Gets or sets the keyfob blocking state.
    /// </summary>
    [ObservableProperty]
    private BlockingState _blockingState;

    /// <summary>
    ///     Gets or sets the blocklist group assigned to this keyfob.
    /// </summary>
    [ObservableProperty]
    private BlocklistGroup _blocklistGroup;

    /// <summary>
    ///     Gets a value indicating whether the blocklist group can be changed.
    /// </summary>
    [ObservableProperty]
    private bool _isBlocklistGroupEnabled;

    /// <summary>
    ///     Gets or sets the label on the keyfob user.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LabelPrettified))]
    private string _label;

    /// <summary>
    ///     Initializes a new instance of the <see cref="KeyFobItemContainerViewModel" /> class.
    /// </summary>
    public KeyFobItemContainerViewModel(
        Key keyFob,
        IRoleRepository roleQueries,
        IBlocklistQueries blocklistsQueries,
        BlocklistGroup blocklistGroup,
        IMessenger messenger,
        KeyType keyType = KeyType.Unknown
    )
    {
        _roleQueries = roleQueries;
        _blocklistsQueries = blocklistsQueries;
        BlocklistGroup = blocklistGroup;
        _messenger = messenger;
        _keyType = keyType;

        // _keyType is assigned above this call, so any use of KeyType inside GetTextForKeyType
        // sees the constructor argument rather than the Unknown default.
        UnblockBannerText = GetTextForKeyType(UsersStrings.KeyFobIsBlocked);

        // A missing label becomes an empty string, so LabelPrettified can read Label.Length and
        // ToString can build its text without a null check.
        Label = keyFob.Label ?? string.Empty;

        // The Locks field has no initializer, so this gives bindings an empty collection from the
        // start.
        Locks = [];

        // The child view model gets the key's own locks, blocking state and programming state,
        // plus the same key type and messenger as this instance.
        KeySourceItemContainerViewModel = new KeySourceItemContainerViewModel(
            keyFob.Id,
            keyFob.BlockingState,
            keyFob.State,
            keyType,
            _messenger
        );

        // Both handlers are attached before IsLockListVisible is set, so any event that setter
        // raises already reaches this instance.
        KeySourceItemContainerViewModel.KeySourcesChanged += OnKeySourceItemContainerViewModelOnKeySourcesChanged;

        KeySourceItemContainerViewModel.PhoneKeySourcesInitialized +=
            OnKeySourceItemContainerViewModelOnPhoneKeySourcesInitialized;
        KeySourceItemContainerViewModel.IsLockListVisible = true;

        // Only a key that is not read-only and is in the Unknown or OpenedByFirstTime state may
        // change its blocklist group; every other state locks the choice.
        IsBlocklistGroupEnabled = keyFob switch
        {
            null => false,
            _ when keyFob.IsActive => false,
            _ when keyFob.State is KeyProgrammingState.Unknown or KeyProgrammingState.OpenedByFirstTime => true,
            _ => false,
        };

        IsKeyContainerHeaderVisible = true;
        IsKeyContainerVisible = true;

        // IsKeyActive returns this stored value, so it stays fixed at what the key reported at
        // construction.
        _isKeyFobReadOnly = keyFob.IsActive;
        // The generated setters raise change notifications for KeyState and BlockingState here.
        KeyState = keyFob.State;
        BlockingState = keyFob.BlockingState;

        // The handler is tied to the collection instance that exists now. A collection assigned
        // later through the SelectedRoles setter is not subscribed by this line.
        SelectedRoles.CollectionChanged += OnSelectedRolesCollectionChanged;
    }

    public event EventHandler? RemoveRequested;

    /// <summary>
    /// True exactly when the key was read-only at construction.
    /// </summary>
    public bool IsKeyActive => _isKeyFobReadOnly;

    /// <summary>
    ///     Gets the explanation text.
    /// </summary>
    public string KeyBlockingGroupExpandedText =>
        IsKeyBlockingGroupExplanationVisible ? UsersStrings.HideExplanation : UsersStrings.ShowExplanation;

    /// <summary>
    ///     Gets the keyfob user key type.
    /// </summary>
    public KeyType KeyType => _keyType;

    /// <summary>
    ///     Gets the user selected action to perform on the lock.
    /// </summary>
    public KeyProgramActionType SelectedKeyProgramActionType { get; private set; }

    /// <summary>
    ///     Gets the view model holding the key sources of the keyfob.
    /// </summary>
    public KeySourceItemContainerViewModel KeySourceItemContainerViewModel { get; }

    /// <summary>
    ///     Gets the label on the keyfob user.
    /// </summary>
    public string LabelPrettified
    {
        get
        {
            // Any key type other than Key, including Unknown, uses the key fob wording.
            var keyTypeText = KeyType == KeyType.K5Key ? SharedStrings.Key : SharedStrings.KeyFob;
            // With a label of "A1" the result is the key-type text, then " A1:"; with an empty
            // label it is the key-type text followed directly by ":".
            return Label.Length == 0 ? keyTypeText + ":" : keyTypeText + " " + Label + ":";
        }
    }

    /// <summary>
    ///     Gets or sets the additional information regarding up to date keyfob configurations in the field.
    /// </summary>
    public string SaveDraftInfoText => GetTextForKeyType(UsersStrings.KeyFobSaveDraftInfo);

    /// <summary>
    ///     Gets or sets the value on the swipe keyfob button.
    /// </summary>
    public string ProgramKeyText =>
        KeyType == KeyType.K5Key ? SharedStrings.ProgramKey : SharedStrings.ProgramKeyFob;

    /// <summary>
    ///     Gets text that informs the user the keyfob will be deleted on saving.
    /// </summary>
    public string KeyFobIsSetToBeDeletedText => GetTextForKeyType(UsersStrings.KeyFobIsSetToBeDeleted);

    /// <summary>
    ///     Gets text that informs the user the keyfob will be cleared on programming.
    /// </summary>
    public string KeyFobIsSetToBeClearedText => GetTextForKeyType(UsersStrings.KeyFobIsSetToBeCleared);

    /// <summary>
    ///     Gets or sets a value indicating whether the blocked keyfob warning is visible.
    /// </summary>
    [ObservableProperty]
    private bool _isBlockedKeyWarningVisible;

    /// <summary>
    ///     Gets or sets a value indicating whether the blocklist group selection field should be visible.
    /// </summary>
    [ObservableProperty]
    private bool _isBlocklistGroupSelectionVisible;

    /// <summary>
    ///     Gets or sets the blocklist groups filtered by the selected roles.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<KeyedRecord> _blocklistGroupsFilteredByRoles = [];

    /// <summary>
    ///     Gets or sets the blocklist groups the user can select.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<BlocklistGroupSelectionViewModel> _selectableBlocklistGroups = [];

    /// <summary>
    ///     Gets or sets the text shown on the unblock banner.
    /// </summary>
    [ObservableProperty]
    private string _unblockBannerText = UsersStrings.KeyFobIsBlocked;

    /// <summary>
    ///     Gets or sets the text on the unblock keyfob button.
    /// </summary>
    [ObservableProperty]
    private string _unblockButtonText = SharedStrings.Unblock;

    /// <summary>
    ///     Gets or sets the text for the required sources on the key.
    /// </summary>
    [ObservableProperty]
    private string _sourcesOnKeyText = UsersStrings.SourcesOnKeyRequired;

    [ObservableProperty]
    private BlocklistGroupSelectionViewModel? _userSelectedBlocklistGroup;

    /// <summary>
    /// This differs from LabelPrettified: it separates with " - ", ends with ": " and also treats a
    /// null label as empty. With "A1" it gives the key-type text, then " - A1: ".
    /// </summary>
    public override string ToString()
    {
        var keyTypeText = KeyType == KeyType.K5Key ? SharedStrings.Key : SharedStrings.KeyFob;
        return string.IsNullOrEmpty(Label) ? keyTypeText + ": " : keyTypeText + " - " + Label + ": ";
    }

    public BlocklistGroup GetBlocklistGroup()
    {
        // Callers get an exception carrying the missing-programmed-locks message instead of a null
        // group.
        return BlocklistGroup ?? throw new System.Exception(UsersStrings.KeyFobMissingProgrammedLocksError);
    }

    /// <summary>
    /// Starts as an empty array, so readers never meet null before the first update.
    /// </summary>
    private System.Collections.Generic.IReadOnlyList<System.Guid> _cachedRoles = System.Array.Empty<System.Guid>();

    /// <summary>
    /// The IDs are copied into a new list, so later changes to the passed sequence do not reach the
    /// cache. Order and duplicates are kept, and an empty sequence leaves an empty cache.
    /// </summary>
    public void UpdateCachedRoles(System.Collections.Generic.IEnumerable<RoleWithValidityPeriod> rolesToReplace) =>
        _cachedRoles = new System.Collections.Generic.List<System.Guid>(rolesToReplace.Select(role => role.Id));
}
