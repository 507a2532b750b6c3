/*
 * Runs a four-step wizard for adding a user: basic information, private premises, keys and a
 * summary. The result is an InvitationContext built from those pages. RegisterEvents connects page
 * and item property changes to the step subtitles. CanGoToNextPage checks the current page before
 * moving forward, and OnPageChanged reloads pages and passes the selected premise role ids on to
 * the keys page. The three subscription fields and the debouncer are shared state: subscriptions
 * are replaced as page collections change, and all of them are released in Dispose.
 */
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Users.Helpers;
using MaterialDesignThemes.Wpf;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Users;
using JaldaTra.Presentation;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Users.Private;

/// <summary>
/// The route's result is an InvitationContext built by GetParameters. GetCachedParameters returns
/// null and CacheData stores nothing, so the route never supplies a cached result.
/// </summary>
public class AddPrivatePremiseUserRoute :
    IxneZoRouteViewModelBase<RouteBuilderWithoutCallback, InvitationContext>
{
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IKeyProgrammingEventHandler _keyProgrammingEventHandler;
    private readonly IUserRouteStepStateHelper _userRouteStepStateHelper;
    /// <summary>
    /// Coalesces rapid first and last name edits into one subtitle update. It is disposed both when
    /// execution is aborted and in Dispose.
    /// </summary>
    private readonly Debouncer _debouncer = new();
    /// <summary>
    /// Each of these three fields holds the live subscription for one page collection.
    /// UpdateSubscription swaps the subscription whenever that page replaces its collection, so at
    /// most one subscription per collection stays attached.
    /// </summary>
    private IDisposable? _privatePremisesSubscription;
    private IDisposable? _keyFobSubscription;
    private IDisposable? _k5KeySubscription;

    public AddPrivatePremiseUserRoute(
        IViewModelLocator viewModelLocator,
        IValueFactory routeWorkLocator,
        IKeyProgrammingEventHandler keyProgrammingEventHandler,
        IUserRouteStepStateHelper userRouteStepStateHelper,
        IMessenger messenger,
        ISnackbarMessageQueue snackbarMessageQueue,
        IDispatcherHelper dispatcherHelper,
        ILocalizationService localizationService) :
        base(routeWorkLocator, messenger, snackbarMessageQueue, dispatcherHelper, localizationService)
    {
        _viewModelLocator = viewModelLocator;
        _keyProgrammingEventHandler = keyProgrammingEventHandler;
        _userRouteStepStateHelper = userRouteStepStateHelper;
    }

    /// <summary>
    /// Keeps the selected roles whose Id is in roleIds, flattens their locks and drops repeated
    /// lock ids, keeping the first one found. Example: role A with locks 1 and 2 plus role B with
    /// locks 2 and 3 gives locks 1, 2, 3. An empty roleIds yields an empty list.
    /// </summary>
    private static List<IIdentifiedItem> GetLocksForRoles(
        EditUserKeysViewModel viewModel,
        IEnumerable<Guid> roleIds) =>
        [.. viewModel.AllSelectedRoles
            .Where(x => roleIds.Contains(x.Id))
            .SelectMany(x => x.AllLocks)
            .DistinctBy(x => x.Id)];

    /// <summary>
    /// Disposes the previous subscription before storing the new one, so handlers on a replaced
    /// collection and its items are detached. A null previous value, as on first use, is skipped.
    /// </summary>
    private static void UpdateSubscription(ref IDisposable? subscription, IDisposable newSubscription)
    {
        subscription?.Dispose();
        subscription = newSubscription;
    }

    /// <summary>
    /// Attaches onItemPropertyChanged to every current item and, for an observable collection, to
    /// items added later. It calls onListChanged once right away and again on every collection
    /// change. The returned disposable undoes the collection hook and the item hooks. A null
    /// collection gets a disposable that does nothing, and onListChanged is not called for it.
    /// </summary>
    private static IDisposable SubscribeToCollection<T>(
        IEnumerable<T> collection,
        PropertyChangedEventHandler onItemPropertyChanged,
        Action onListChanged) where T : INotifyPropertyChanged
    {
        if (collection is null)
        {
            return new DisposableAction(() => { });
        }

        NotifyCollectionChangedEventHandler? collectionChangedHandler = null;

        // If collection is observable, subscribe to its changes
        if (collection is INotifyCollectionChanged notifyCollection)
        {
            // Moves the item handler off removed items and onto added ones, so items added after
            // subscribing also report IsSelected or IsKeyFobDeleted changes. It then calls
            // onListChanged so the subtitle reflects the new contents.
            collectionChangedHandler = (_, e) =>
            {
                if (e.OldItems is not null)
                {
                    foreach (INotifyPropertyChanged item in e.OldItems)
                    {
                        item.PropertyChanged -= onItemPropertyChanged;
                    }
                }

                if (e.NewItems is not null)
                {
                    foreach (INotifyPropertyChanged item in e.NewItems)
                    {
                        item.PropertyChanged += onItemPropertyChanged;
                    }
                }

                onListChanged();
            };

            notifyCollection.CollectionChanged += collectionChangedHandler;
        }

        // Subscribe to current items
        foreach (var item in collection)
        {
            item.PropertyChanged += onItemPropertyChanged;
        }

        // Notify immediate change
        onListChanged();

        // On disposal, item handlers are removed from the items in the collection at that moment.
        return new DisposableAction(() =>
        {
            if (collection is INotifyCollectionChanged collection2 && collectionChangedHandler is not null)
            {
                collection2.CollectionChanged -= collectionChangedHandler;
            }

            foreach (var item in collection)
            {
                item.PropertyChanged -= onItemPropertyChanged;
            }
        });
    }

    /// <summary>
    /// Disposes the key programming handler and the debouncer before the base abort runs, so no
    /// pending name update or key event fires during teardown.
    /// </summary>
    public override Task AbortRouteExecution()
    {
        _keyProgrammingEventHandler.Dispose();
        _debouncer.Dispose();
        return base.AbortRouteExecution();
    }

    /// <summary>
    /// The base is disposed first, then the debouncer and the three collection subscriptions. The
    /// null checks cover subscriptions that were never created.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        _debouncer.Dispose();
        _privatePremisesSubscription?.Dispose();
        _keyFobSubscription?.Dispose();
        _k5KeySubscription?.Dispose();
    }

    public override void CacheData()
    {
    }

    /// <summary>
    /// Wires subtitle updates: debounced name edits on the basic page, premise selection changes,
    /// and key type flags and key item changes on the keys page. When a page replaces one of its
    /// collections, the subscription for it is rebuilt. The initial subscriptions at the end cover
    /// the collections present now and refresh their subtitles immediately. base.RegisterEvents
    /// runs last.
    /// </summary>
    protected override void RegisterEvents()
    {
        // The done page is handed to the key programming handler; that handler is disposed in
        // AbortRouteExecution.
        _keyProgrammingEventHandler.RegisterEvents(GetPage<IxneZoDonePageViewModel>());
        var basicUserInfoPage = GetPage<EditUserBasicInformationViewModel>();
        var editPrivatePremisesViewModel = GetPage<EditUserPrivatePremisesViewModel>();
        var editUserKeysViewModel = GetPage<EditUserKeysViewModel>();

        // Only IsSelected changes on a premise item affect the premises subtitle; other item
        // properties are ignored.
        void OnPrivatePremisePropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(UserEditPrivatePremiseItemViewModel.IsSelected):
                    UpdatePrivatePremisesStepState();
                    break;
            }
        }

        // Shared by key fob and K5 key items, because both kinds expose IsKeyFobDeleted; only that
        // property refreshes the keys subtitle.
        void OnKeyItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(KeyFobItemContainerViewModel.IsKeyFobDeleted):
                    UpdateKeysStepState();
                    break;
            }
        }

        basicUserInfoPage.PropertyChanged += (_, e) =>
        {
            // Only FirstName and LastName edits trigger an update; any other property change on
            // the basic page is ignored.
            bool shouldDebounce = false;
            switch (e.PropertyName)
            {
                case nameof(EditUserBasicInformationViewModel.FirstName):
                case nameof(EditUserBasicInformationViewModel.LastName):
                    shouldDebounce = true;
                    break;
            }

            if (shouldDebounce)
            {
                _debouncer.Debounce(UpdateBasicInformationStepState);
            }
        };

        editPrivatePremisesViewModel.PropertyChanged += (_, e) =>
        {
            switch (e.PropertyName)
            {
                case nameof(EditUserPrivatePremisesViewModel.PrivatePremises):
                    // The premises collection was replaced, so the old subscription is disposed
                    // and a new one is attached. Creating it calls onListChanged, which refreshes
                    // the subtitle straight away.
                    UpdateSubscription(
                        ref _privatePremisesSubscription,
                        SubscribeToCollection(
                            editPrivatePremisesViewModel.PrivatePremises,
                            OnPrivatePremisePropertyChanged,
                            () =>
                            {
                                UpdatePrivatePremisesStepState();
                            }));
                    break;
            }
        };

        editUserKeysViewModel.PropertyChanged += (sender, e) =>
        {
            switch (e.PropertyName)
            {
                case nameof(EditUserKeysViewModel.KeyFobItemContainerViewModels):
                    UpdateSubscription(
                        ref _keyFobSubscription,
                        SubscribeToCollection(
                            editUserKeysViewModel.KeyFobItemContainerViewModels,
                            OnKeyItemPropertyChanged,
                            () =>
                            {
                                UpdateKeysStepState();
                            }));
                    break;
                // Toggling one of the three key type flags changes what the keys subtitle shows,
                // so it is refreshed directly without a new subscription.
                case nameof(EditUserKeysViewModel.IsPhoneKeySelected):
                case nameof(EditUserKeysViewModel.IsK5KeySelected):
                case nameof(EditUserKeysViewModel.IsKeyFobSelected):
                    UpdateKeysStepState();
                    break;
                case nameof(EditUserKeysViewModel.K5KeyItemContainerViewModels):
                    UpdateSubscription(
                        ref _k5KeySubscription,
                        SubscribeToCollection(
                            editUserKeysViewModel.K5KeyItemContainerViewModels,
                            OnKeyItemPropertyChanged,
                            () =>
                            {
                                UpdateKeysStepState();
                            }));
                    break;
            }
        };

        // Subscribes to the collections the pages already hold, since their PropertyChanged may
        // never fire for them. If a collection is still null, a no-op subscription is stored until
        // the page raises a change.
        UpdateSubscription(
            ref _privatePremisesSubscription,
            SubscribeToCollection(
                editPrivatePremisesViewModel.PrivatePremises,
                OnPrivatePremisePropertyChanged,
                UpdatePrivatePremisesStepState));

        UpdateSubscription(
            ref _keyFobSubscription,
            SubscribeToCollection(
                editUserKeysViewModel.KeyFobItemContainerViewModels,
                OnKeyItemPropertyChanged,
                UpdateKeysStepState));

        UpdateSubscription(
            ref _k5KeySubscription,
            SubscribeToCollection(
                editUserKeysViewModel.K5KeyItemContainerViewModels,
                OnKeyItemPropertyChanged,
                UpdateKeysStepState));

        base.RegisterEvents();
    }

    /// <summary>
    /// Checks the current step before moving on. The basic page passes when its ValidateAll does.
    /// The premises page needs at least one selected premise and no validity period with errors
    /// among the selected ones; each failure shows its own snackbar. The keys page is checked by
    /// UserRouteValidationHelper against the premises page. Any other page, such as the summary,
    /// always passes.
    /// </summary>
    protected override bool CanGoToNextPage()
    {
        switch (CurrentPage)
        {
            case EditUserBasicInformationViewModel basicUserInfoPage:
                return basicUserInfoPage.ValidateAll();
            case EditUserPrivatePremisesViewModel editPrivatePremisesViewModel:
                editPrivatePremisesViewModel.ValidateAll();

                // Check if at least one private premise is selected
                int selectedPrivatePremiseCount = editPrivatePremisesViewModel.PrivatePremises
                    .Where(x => x.IsSelected)
                    .Count();

                if (selectedPrivatePremiseCount == 0)
                {
                    ShowSnackbar(UsersStrings.PrivatePremisesValidationErrorNoPrivatePremisesSelected);
                    return false;
                }

                // Check that no validity period of a selected private premise has errors
                foreach (var privatePremise in editPrivatePremisesViewModel.PrivatePremises.Where(x => x.IsSelected))
                {
                    // Example: two premises, only one selected, and one of its validity periods
                    // has HasErrors set; the count check passes, but this loop shows the snackbar
                    // and blocks navigation.
                    if (privatePremise.ValidityPeriods.Any(vp => vp.HasErrors))
                    {
                        ShowSnackbar(UsersStrings.CorrectInvalidInformationToProceed);
                        return false;
                    }
                }

                return true;
            case EditUserKeysViewModel userKeysViewModel:
                // The helper returns a tuple whose isValid decides navigation and whose
                // errorMessage is shown in the snackbar on failure.
                var keyInformationValidation = new UserRouteValidationHelper().ValidateUserKeys(userKeysViewModel, false, null, GetPage<EditUserPrivatePremisesViewModel>());

                if (!keyInformationValidation.isValid)
                {
                    ShowSnackbar(keyInformationValidation.errorMessage);
                    return false;
                }

                return true;
        }

        return true;
    }

    /// <summary>
    /// The steps in list order: basic information, private premises, keys and summary.
    /// CanGoToNextPage and OnPageChanged handle the first three by type; the summary falls through
    /// to their defaults.
    /// </summary>
    protected override List<IxneZoWizardPageBase> GetWizardSteps() =>
        [
            _viewModelLocator.Resolve<EditUserBasicInformationViewModel>(),
            _viewModelLocator.Resolve<EditUserPrivatePremisesViewModel>(),
            _viewModelLocator.Resolve<EditUserKeysViewModel>(),
            _viewModelLocator.Resolve<UserSummaryPageViewModel>()
        ];

    /// <summary>
    /// Fills the summary from the earlier pages after the base handling. The invitation is shown
    /// when a phone key is selected, otherwise when IsInviteShownForKeyFob says so. Sending is
    /// enabled only with a phone key, and GetParameters turns IsSendInvitationEnabled into Email or
    /// DoNotSend.
    /// </summary>
    protected override async Task OnNavigatedToSummaryPage()
    {
        await base.OnNavigatedToSummaryPage();

        var userSummaryPage = GetPage<UserSummaryPageViewModel>();
        var basicInformationPage = GetPage<EditUserBasicInformationViewModel>();
        var userKeysPage = GetPage<EditUserKeysViewModel>();

        GetPage<IxneZoDonePageViewModel>().UserGuide = UserInterfaceConstants.UserAddWizardUserGuide;

        userSummaryPage.Email = basicInformationPage.Email;

        // IsInviteShownForKeyFob is called only when no phone key is selected.
        userSummaryPage.IsSignupInvitationVisible = userKeysPage.IsPhoneKeySelected
            ? true
            : userKeysPage.IsInviteShownForKeyFob();

        userSummaryPage.UserGuide = UserInterfaceConstants.UserAddWizardUserGuide;
        userSummaryPage.IsSendInvitationEnabled = userKeysPage.IsPhoneKeySelected;
    }

    /// <summary>
    /// Reloads the page being entered. Going from the keys page back to premises resets the keys
    /// page first, so it is rebuilt from the premise selection on return. All three subtitles are
    /// refreshed after any page change.
    /// </summary>
    protected override async Task OnPageChanged(IxneZoWizardPageBase? previousPage = null)
    {
        switch (CurrentPage)
        {
            case EditUserBasicInformationViewModel basicInformationPage:
                // Make sure the page is not left disabled.
                basicInformationPage.IsEnabled = true;
                break;
            case EditUserPrivatePremisesViewModel:
                if (previousPage is EditUserKeysViewModel previousKeysVM)
                {
                    previousKeysVM.Reset();
                }

                // Ensure page reloads to current state.
                await InitializePage<EditUserPrivatePremisesViewModel>();
                break;
            case EditUserKeysViewModel:
                await InitializePage<EditUserKeysViewModel>();

                var keysVM = GetPage<EditUserKeysViewModel>();

                // For each selected premise, its private role id comes first, then its linked role
                // ids; the set removes repeats. Example: premise P with private role R1 and linked
                // roles R2 and R3, plus premise Q with R4 and linked role R2, gives {R1, R2, R3,
                // R4}.
                var selectedPrivatePremiseRoleIds = GetPage<EditUserPrivatePremisesViewModel>().PrivatePremises
                    .Where(x => x.IsSelected)
                    .SelectMany(x => x.SelectedLinkedRoles.Select(r => r.Id).Prepend(x.PrivateRole.Id))
                    .ToHashSet();

                await keysVM.Refresh(selectedPrivatePremiseRoleIds);
                break;
        }

        UpdateWizardStepsState();
    }

    /// <summary>
    /// Builds the InvitationContext from the pages' current state. Phone roles and locks come from
    /// the phone key's selected items, with header and separator rows excluded. Each selected, not
    /// deleted key fob or K5 key becomes a BlocklistKey carrying its own roles and locks. A
    /// LockBatch is created only when phone roles exist; otherwise null is passed.
    /// </summary>
    protected override InvitationContext GetParameters()
    {
        var userKeys = GetPage<EditUserKeysViewModel>();
        var privatePremises = GetPage<EditUserPrivatePremisesViewModel>();
        var basicInformation = GetPage<EditUserBasicInformationViewModel>();

        // Wrap key information
        List<KeySourceItem> phoneKeySourceItems = !userKeys.IsPhoneKeySelected
            ? []
            : userKeys.PhoneKeySourceItemContainerViewModel.SelectedKeyItems
                .Where(x => x.Type != KeySourceItemType.Header
                         && x.Type != KeySourceItemType.Separator)
                .ToList();

        var userSummary = GetPage<UserSummaryPageViewModel>();

        // With no phone key selected, phoneKeySourceItems is empty, so phoneRoles and phoneLocks
        // are empty and no LockBatch is built.
        List<RoleAssignment> phoneRoles = !phoneKeySourceItems.Any()
            ? []
            : phoneKeySourceItems
                .Select(x => new RoleAssignment(x.RoleId, x.Name, x.Type.ToRoleType()))
                .ToList();

        List<IIdentifiedItem> phoneLocks = !phoneKeySourceItems.Any()
            ? []
            : GetLocksForRoles(userKeys, [.. phoneKeySourceItems.Select(x => x.RoleId)]);

        // Key containers are included only when their key type flag is set. Entries marked
        // IsKeyFobDeleted are dropped below, whether they are fobs or K5 keys.
        var keyFobItemContainerViewModels = userKeys.IsKeyFobSelected
            ? userKeys.KeyFobItemContainerViewModels
            : [];

        var k5KeyContainerViewModels = userKeys.IsK5KeySelected
            ? userKeys.K5KeyItemContainerViewModels
            : [];

        // Fob containers come first, followed by K5 containers.
        List<BlocklistKey> keyListWithSelectedKeys = [.. keyFobItemContainerViewModels.Concat(k5KeyContainerViewModels)
                .Where(item => !item.IsKeyFobDeleted)
                .Select(container =>
                {
                    // This filter is a deferred query: it is enumerated once for the role ids and
                    // once for the role assignments.
                    var contanerRoles = container.KeySourceItemContainerViewModel.SelectedKeyItems
                        .Where(x => x.Type != KeySourceItemType.Header
                                 && x.Type != KeySourceItemType.Separator);

                    var roleIds = contanerRoles
                        .Select(x => x.RoleId)
                        .ToList();

                    var roles = contanerRoles
                        .Select(x => new RoleAssignment(
                            x.RoleId,
                            x.Name,
                            x.Type.ToRoleType()))
                        .ToList();

                    var locks = GetLocksForRoles(userKeys, roleIds);

                    return new BlocklistKey(
                        container.KeySourceItemContainerViewModel.KeyId,
                        container.GetBlocklistGroup(),
                        container.Label,
                        container.SelectedKeyProgramActionType,
                        container.KeyState,
                        roles,
                        container.KeyType,
                        locks);
                }),
            ];

        var privatePremisesList = UserRouteRoleHelper.GetPrivatePremisesList(GetPage<EditUserPrivatePremisesViewModel>(), userKeys);

        return new InvitationContext(
            new UserProfile(
                Guid.NewGuid(),
                basicInformation.Title,
                basicInformation.FirstName,
                basicInformation.LastName,
                basicInformation.Email,
                basicInformation.Info1,
                basicInformation.Info2,
                basicInformation.Language,
                basicInformation.PhoneNumber,
                basicInformation.Company,
                basicInformation.EndDateOfEmployment),
            UserRouteRoleHelper.GetRolesInformation(userKeys, null, privatePremises),
            phoneRoles.Any() ? new LockBatch(
                userKeys.PhoneKeySourceItemContainerViewModel.KeyId,
                [.. phoneRoles.Select(x => new RoleAssignment(x.GetUserId(), x.GetUserName(), x.GetRole()))],
                [.. phoneLocks]) : null,
            keyListWithSelectedKeys,
            privatePremisesList,
            userSummary.IsSendInvitationEnabled
                ? RegistrationInvitationMethod.Email
                : RegistrationInvitationMethod.DoNotSend);
    }

    protected override InvitationContext? GetCachedParameters() =>
        null;

    /// <summary>
    /// Refreshes all three subtitles together; called after every page change.
    /// </summary>
    private void UpdateWizardStepsState()
    {
        // Update step state labels
        UpdateBasicInformationStepState();
        UpdatePrivatePremisesStepState();
        UpdateKeysStepState();
    }

    /// <summary>
    /// Clears the subtitle while the helper reports the step as not reached, so unvisited steps
    /// show no summary. Otherwise the helper builds the subtitle from the page. The premises and
    /// keys variants below follow the same pattern.
    /// </summary>
    private void UpdateBasicInformationStepState()
    {
        var editUserBasicInformationViewModel = GetPage<EditUserBasicInformationViewModel>();
        if (!_userRouteStepStateHelper.IsStepReached(this, typeof(EditUserBasicInformationViewModel)))
        {
            editUserBasicInformationViewModel.PageSubTitle = string.Empty;
            return;
        }

        editUserBasicInformationViewModel.PageSubTitle = _userRouteStepStateHelper.GetBasicInformationSubtitle(editUserBasicInformationViewModel);
    }

    private void UpdatePrivatePremisesStepState()
    {
        var editUserPrivatePremisesViewModel = GetPage<EditUserPrivatePremisesViewModel>();
        if (!_userRouteStepStateHelper.IsStepReached(this, typeof(EditUserPrivatePremisesViewModel)))
        {
            editUserPrivatePremisesViewModel.PageSubTitle = string.Empty;
            return;
        }

        editUserPrivatePremisesViewModel.PageSubTitle = _userRouteStepStateHelper.GetPrivatePremisesSubtitle(editUserPrivatePremisesViewModel);
    }

    private void UpdateKeysStepState()
    {
        var editUserKeysViewModel = GetPage<EditUserKeysViewModel>();

        if (!_userRouteStepStateHelper.IsStepReached(this, typeof(EditUserKeysViewModel)))
        {
            editUserKeysViewModel.PageSubTitle = string.Empty;
            return;
        }

        editUserKeysViewModel.PageSubTitle = _userRouteStepStateHelper.GetKeysSubtitle(editUserKeysViewModel);
    }
}
