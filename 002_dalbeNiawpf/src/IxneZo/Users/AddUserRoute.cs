/*
 * Drives a four-step add-user wizard: basic information, roles, keys, then a summary. It listens
 * for changes on those pages and their item collections to keep each step's subtitle current. It
 * checks each page before the wizard moves forward, and on completion builds an InvitationContext
 * from the values the pages hold. RegisterEvents creates four collection subscriptions that are
 * replaced whenever a page swaps a collection and released in Dispose. OnPageChanged initializes
 * the roles and keys pages as they are entered, and passes the selected user role ids into the
 * keys page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Users.Helpers;
using dalbeNia.wpf.IxneZo.Users.Private;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Users;
using JaldaTra.Presentation;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// Wizard route for adding a user. The first five dependencies are kept in fields and the rest are
/// forwarded to the base route, whose generic arguments fix InvitationContext as the type
/// GetParameters returns.
/// </summary>
public class AddUserRoute(
   IValueFactory routeWorkLocator,
   IViewModelLocator viewModelLocator,
   IKeyProgrammingEventHandler keyProgrammingEventHandler,
   IProgrammingQueueManager programmingQueueManager,
   IUserRouteValidationHelper userRouteValidationHelper,
   IUserRouteStepStateHelper userRouteStepStateHelper,
   IMessenger messenger,
   ISnackbarMessageQueue snackbarMessageQueue,
   IDispatcherHelper dispatcherHelper,
   ILocalizationService localizationService
   ): IxneZoRouteViewModelBase<RouteBuilderWithCallback, InvitationContext>(
      routeWorkLocator,
      messenger,
      snackbarMessageQueue,
      dispatcherHelper,
      localizationService)
{
   /// <summary>
   /// Lookup, validation and step-state services used by the page, validation and subtitle logic
   /// below.
   /// </summary>
   private readonly IViewModelLocator _viewModelLocator = viewModelLocator;
   private readonly IKeyProgrammingEventHandler _keyProgrammingEventHandler = keyProgrammingEventHandler;
   private readonly IProgrammingQueueManager _programmingQueueManager = programmingQueueManager;
   private readonly IUserRouteValidationHelper _userRouteValidationHelper = userRouteValidationHelper;
   private readonly IUserRouteStepStateHelper _userRouteStepStateHelper = userRouteStepStateHelper;
   /// <summary>
   /// Groups rapid first-name and last-name edits so the basic-information subtitle is recomputed
   /// once rather than on every keystroke.
   /// </summary>
   private readonly Debouncer _debouncer = new Debouncer();

   /// <summary>
   /// Each field holds the handlers for one collection and its items, so a replaced collection can
   /// be unhooked before the new one is hooked.
   /// </summary>
   private IDisposable? _userRolesSubscription;
   private IDisposable? _adminRolesSubscription;
   private IDisposable? _keyFobSubscription;
   private IDisposable? _k5KeySubscription;

   private static List<IIdentifiedItem> GetLocksForRoles(
      EditUserKeysViewModel viewModel,
      IEnumerable<Guid> roleIds)
   {
      // Collects the locks of the given roles from the keys page's selected roles, de-duplicated
      // by lock id. For example, roles A with locks 1 and 2 and B with locks 2 and 3 give locks 1,
      // 2 and 3. Ids not found among AllSelectedRoles add nothing, and no ids gives an empty list.
      return [.. viewModel.AllSelectedRoles
         .Where(x => roleIds.Contains(x.Id))
         .SelectMany(x => x.AllLocks)
         .DistinctBy(x => x.Id)];
   }

   // Static helper to unsubscribe from previous subscription and subscribe to new one
   private static void UpdateSubscription(ref IDisposable? subscription, IDisposable? newSubscription)
   {
      // Disposing the old subscription first stops the previous collection's handlers from firing.
      // A null old subscription is simply skipped.
      subscription?.Dispose();
      subscription = newSubscription;
   }

   // Helper method to subscribe to a collection and its items
   private static IDisposable? SubscribeToCollection<T>(
      IEnumerable<T> collection,
      PropertyChangedEventHandler onItemPropertyChanged,
      Action onListChanged) where T : INotifyPropertyChanged
   {
      // A null collection gets a no-op disposable so callers can store and later dispose it like
      // any other. onListChanged is not run in this case.
      if (collection == null)
      {
         return new DisposableAction(() => { });
      }

      // Only a collection that raises change notifications gets the membership handler. A plain
      // enumerable only has its current items hooked.
      var c = collection as INotifyCollectionChanged;
      NotifyCollectionChangedEventHandler? handler = null;

      if (c != null)
      {
         // Subscribe to collection changes
         handler = new NotifyCollectionChangedEventHandler((_, e) =>
         {
            // Unsubscribe from removed items
            if (e.OldItems != null)
            {
               // Removed items are unhooked so their later property changes no longer trigger step
               // updates.
               foreach (T item in e.OldItems)
               {
                  item.PropertyChanged -= onItemPropertyChanged;
               }
            }

            // Subscribe to new items
            if (e.NewItems != null)
            {
               foreach (T item in e.NewItems)
               {
                  item.PropertyChanged += onItemPropertyChanged;
               }
            }

            // Runs after every membership change, once the item handlers have been adjusted, so
            // the step state reflects the new contents.
            onListChanged();
         });

         c.CollectionChanged += handler;
      }

      // Subscribe to each item in the collection
      foreach (var item in collection)
      {
         // Items already present are hooked here because the collection handler only sees items
         // added later.
         item.PropertyChanged += onItemPropertyChanged;
      }

      // Runs once immediately so the step subtitle matches the collection's current contents
      // without waiting for a change.
      onListChanged();

      // Return a disposable that unsubscribes everything
      return new DisposableAction(() =>
      {
         if (c != null && handler != null)
         {
            c.CollectionChanged -= handler;
         }

         // Walks the collection as it is at dispose time, so items added later through
         // notifications are unhooked as well.
         foreach (var item in collection)
         {
            item.PropertyChanged -= onItemPropertyChanged;
         }
      });
   }

   /// <summary>
   /// Stops key-programming event handling and the debouncer, starts aborting the programming
   /// queue, then lets the base route abort.
   /// </summary>
   public override Task AbortRouteExecution()
   {
      _keyProgrammingEventHandler.Dispose();
      _debouncer.Dispose();
      _programmingQueueManager.AbortProgrammingQueueAsync();
      return base.AbortRouteExecution();
   }

   /// <summary>
   /// Releases the base route, the debouncer and whichever of the four collection subscriptions
   /// were created.
   /// </summary>
   public override void Dispose()
   {
      base.Dispose();
      _debouncer.Dispose();
      _userRolesSubscription?.Dispose();
      _adminRolesSubscription?.Dispose();
      _keyFobSubscription?.Dispose();
      _k5KeySubscription?.Dispose();
   }

   public override void CacheData()
   {
      // No data to cache
   }

   /// <summary>
   /// Connects page and collection change notifications to the step-subtitle updates, then lets the
   /// base route register its own events.
   /// </summary>
   protected override void RegisterEvents()
   {
      // The done page is handed to the key-programming handler so it can report programming events
      // there.
      _keyProgrammingEventHandler.RegisterEvents(GetPage<IxneZoDonePageViewModel>());

      var userInformationViewModel = GetPage<EditUserBasicInformationViewModel>();
      var editUserRolesViewModel = GetPage<EditUserRolesViewModel>();
      var editUserKeysViewModel = GetPage<EditUserKeysViewModel>();

      // Subscribe to basic information changes
      userInformationViewModel.PropertyChanged += delegate (object? c, PropertyChangedEventArgs e)
      {
         // Only name changes refresh the basic-information subtitle, and only after the debounce
         // delay. Other fields are ignored.
         switch (e.PropertyName)
         {
            case nameof(EditUserBasicInformationViewModel.FirstName):
            case nameof(EditUserBasicInformationViewModel.LastName):
               _debouncer.Debounce(UpdateBasicInformationStepState);
               break;
         }
      };

      // Shared by both role collections. Only IsSelected changes affect the roles subtitle.
      void Role_PropertyChanged(object? sender, PropertyChangedEventArgs e)
      {
         if (e.PropertyName == nameof(UserRoleControlViewModel.IsSelected))
         {
            UpdateRolesStepState();
         }
      }

      // Subscribe to user roles collection changes
      editUserRolesViewModel.PropertyChanged += delegate (object? c, PropertyChangedEventArgs e)
      {
         // When the roles page replaces one of its collections, the old subscription is disposed
         // and the new collection is hooked, which also recomputes the roles subtitle at once.
         switch (e.PropertyName)
         {
            case nameof(EditUserRolesViewModel.AdministratorRoles):
               UpdateSubscription(ref _adminRolesSubscription,
                  SubscribeToCollection(editUserRolesViewModel.AdministratorRoles,
                     Role_PropertyChanged,
                     () => UpdateRolesStepState()));
               break;

            case nameof(EditUserRolesViewModel.UserRoles):
               UpdateSubscription(ref _userRolesSubscription,
                  SubscribeToCollection(editUserRolesViewModel.UserRoles,
                     Role_PropertyChanged,
                     () => UpdateRolesStepState()));
               break;
         }
      };

      // Subscribe to keys changes
      void KeyFob_PropertyChanged(object? sender, PropertyChangedEventArgs e)
      {
         // Shared by the key fob and K5 key container collections. Only a change to
         // IsKeyFobDeleted alters the keys subtitle.
         if (e.PropertyName == nameof(KeyFobItemContainerViewModel.IsKeyFobDeleted))
         {
            UpdateKeysStepState();
         }
      }

      editUserKeysViewModel.PropertyChanged += (object? c, PropertyChangedEventArgs e) =>
      {
         switch (e.PropertyName)
         {
            // Always trigger state update for key selection changes
            case nameof(EditUserKeysViewModel.IsPhoneKeySelected):
            // A change to any of the three key-type selections recomputes the keys subtitle
            // directly, without debouncing.
            case nameof(EditUserKeysViewModel.IsKeyFobSelected):
            case nameof(EditUserKeysViewModel.IsK5KeySelected):
               UpdateKeysStepState();
               break;

            // Same replacement pattern as the role collections: unhook the old key fob containers
            // and hook the new ones.
            case nameof(EditUserKeysViewModel.KeyFobItemContainerViewModels):
               UpdateSubscription(ref _keyFobSubscription,
                  SubscribeToCollection(editUserKeysViewModel.KeyFobItemContainerViewModels,
                     KeyFob_PropertyChanged,
                     UpdateKeysStepState));
               break;

            case nameof(EditUserKeysViewModel.K5KeyItemContainerViewModels):
               UpdateSubscription(ref _k5KeySubscription,
                  SubscribeToCollection(editUserKeysViewModel.K5KeyItemContainerViewModels,
                     KeyFob_PropertyChanged,
                     UpdateKeysStepState));
               break;
         }
      };

      // Subscribe to the current collections
      UpdateSubscription(ref _userRolesSubscription,
         SubscribeToCollection(editUserRolesViewModel.UserRoles,
            Role_PropertyChanged,
            UpdateRolesStepState));
      // The page handlers above only react when a collection is replaced, so this call and the
      // ones around it hook the collections present now. Each call also runs its step update once.
      UpdateSubscription(ref _adminRolesSubscription,
         SubscribeToCollection(editUserRolesViewModel.AdministratorRoles,
            Role_PropertyChanged,
            UpdateRolesStepState));
      UpdateSubscription(ref _keyFobSubscription,
         SubscribeToCollection(editUserKeysViewModel.KeyFobItemContainerViewModels,
            KeyFob_PropertyChanged,
            UpdateKeysStepState));
      UpdateSubscription(ref _k5KeySubscription,
         SubscribeToCollection(editUserKeysViewModel.K5KeyItemContainerViewModels,
            KeyFob_PropertyChanged,
            UpdateKeysStepState));

      // Base events are registered after this route's handlers.
      base.RegisterEvents();
   }

   /// <summary>
   /// Decides whether the current page may advance. Each page type has its own check, and any other
   /// page, including the summary, always passes.
   /// </summary>
   protected override bool CanGoToNextPage()
   {
      
      var currentPage = CurrentPage;

      switch (currentPage)
      {
         // Basic information relies entirely on the base route's validation.
         case EditUserBasicInformationViewModel:
            return base.CanGoToNextPage();

         case EditUserRolesViewModel rolesViewModel:
            {
               // Validity periods are checked before time zones. Only the first failing check
               // shows its snackbar.
               if (!ValidateRolesValidityPeriods())
               {
                  return false;
               }

               if (!ValidateRoleTimeZones())
               {
                  return false;
               }

               var userRoles = rolesViewModel.UserRoles;
               // At least one selected role, either a user role or an administrator role, is
               // required to continue.
               if (userRoles.Any(x => x.IsSelected) ||
                   rolesViewModel.AdministratorRoles.Any(x => x.IsSelected))
               {
                  return true;
               }

               ShowSnackbar(UsersStrings.RolesValidationErrorNoRolesSelected);
               return false;
            }

         // The keys page is checked by the validation helper, which also shows its own message.
         case EditUserKeysViewModel page:
         {
            return ValidateUserKeys();  
         }
      }

      return true;
   }

   /// <summary>
   /// Gathers the wizard's final state into an InvitationContext. Phone key, key fob and K5 key
   /// data are included only for the key types selected on the keys page.
   /// </summary>
   protected override InvitationContext GetParameters()
   {
      var basicInformation = GetPage<EditUserBasicInformationViewModel>();
      var keysAndRights = GetPage<EditUserKeysViewModel>();
      var userSummaryPage = GetPage<UserSummaryPageViewModel>();

      var keySources = new List<KeySourceItem>();

      if (keysAndRights.IsPhoneKeySelected)
      {
         // Header and separator entries are skipped so that only real role sources are kept.
         keySources = [.. keysAndRights.PhoneKeySourceItemContainerViewModel.SelectedKeyItems
            .Where(x => x.Type != KeySourceItemType.Header &&
                          x.Type != KeySourceItemType.Separator)];
      }

      // If key fobs are not selected, an empty collection is used, so no key fob containers reach
      // the result.
      var keyFobItemContainerItems = keysAndRights.IsKeyFobSelected
         ? keysAndRights.KeyFobItemContainerViewModels
         : new();

      var rolesInformation = GetRolesInformation();

      // Each new user profile is given a freshly generated id.
      UserProfile registrationInformation = new(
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
         basicInformation.EndDateOfEmployment);

      // A phone key is built only when at least one real source remains after filtering. Otherwise
      // phoneKey is null.
      var phoneKey = keySources.Any()
         ? new LockBatch(
               keysAndRights.PhoneKeySourceItemContainerViewModel.KeyId,
               keySources
                  .Select(x => new RoleAssignment(x.RoleId, x.Name, KeySourceItemTypeToRoleTypeMapper.ToRoleType(x.Type)))
                  .ToList(),
               GetLocksForRoles(keysAndRights, keySources.Select(x => x.RoleId)))
         : null;

      // K5 key containers are appended to the key fob list only when K5 keys are selected.
      var keyFobsCombined = keyFobItemContainerItems.Concat(keysAndRights.IsK5KeySelected ? keysAndRights.K5KeyItemContainerViewModels : []);

      // Containers marked deleted are dropped. Each remaining container becomes a BlocklistKey
      // whose role assignments and locks come from the same filtered list of sources.
      var keyFobs = keyFobsCombined
         .Where(item => !item.IsKeyFobDeleted)
         .Select(container => new BlocklistKey(
            container.KeySourceItemContainerViewModel.KeyId,
            container.GetBlocklistGroup(),
            container.Label,
            container.SelectedKeyProgramActionType,
            container.KeyState,
            container.KeySourceItemContainerViewModel.SelectedKeyItems
                  .Where(x => x.Type != KeySourceItemType.Header &&
                              x.Type != KeySourceItemType.Separator)
                  .Select(x => new RoleAssignment(x.RoleId, x.Name, KeySourceItemTypeToRoleTypeMapper.ToRoleType(x.Type)))
                  .ToList(),
            container.KeyType,
            GetLocksForRoles(keysAndRights, container.KeySourceItemContainerViewModel.SelectedKeyItems.Where(x => x.Type != KeySourceItemType.Header && x.Type != KeySourceItemType.Separator).Select(x => x.RoleId))))
         .ToList();

      // The invitation is sent by email only when the summary page has sending enabled. Otherwise
      // it is marked DoNotSend.
      return new InvitationContext(
         registrationInformation,
         rolesInformation,
         phoneKey,
         keyFobs,
         [],
         userSummaryPage.IsSendInvitationEnabled
            ? RegistrationInvitationMethod.Email
            : RegistrationInvitationMethod.DoNotSend);
   }

   /// <summary>
   /// No cached parameters exist, which matches CacheData keeping nothing.
   /// </summary>
   protected override InvitationContext? GetCachedParameters()
   {
      return null;
   }

   /// <summary>
   /// The order of this list sets the order of the wizard steps.
   /// </summary>
   protected override List<IxneZoWizardPageBase> GetWizardSteps()
   {
      return
      [
         _viewModelLocator.Resolve<EditUserBasicInformationViewModel>(),
         _viewModelLocator.Resolve<EditUserRolesViewModel>(),
         _viewModelLocator.Resolve<EditUserKeysViewModel>(),
         _viewModelLocator.Resolve<UserSummaryPageViewModel>()
      ];
   }

   /// <summary>
   /// Sets up the summary page from the other pages' state before it is shown.
   /// </summary>
   protected override async Task OnNavigatedToSummaryPage()
   {
      await base.OnNavigatedToSummaryPage();

      var userSummaryPage = GetPage<UserSummaryPageViewModel>();
      var basicInformationPage = GetPage<EditUserBasicInformationViewModel>();

      var editUserRolesViewModel = GetPage<EditUserRolesViewModel>();
      var editUserKeysViewModel = GetPage<EditUserKeysViewModel>();

      // The invitation section appears for a phone key, for a key fob that calls for an invite, or
      // for any selected administrator role.
      userSummaryPage.IsSignupInvitationVisible = editUserKeysViewModel.IsPhoneKeySelected ||
                                                   editUserKeysViewModel.IsInviteShownForKeyFob() ||
                                                   editUserRolesViewModel.AdministratorRoles.Any(x => x.IsSelected);

      // Sending is enabled only for a phone key or an administrator role. A key fob alone shows
      // the section without enabling sending.
      userSummaryPage.IsSendInvitationEnabled = editUserKeysViewModel.IsPhoneKeySelected ||
                                                 editUserRolesViewModel.AdministratorRoles.Any(x => x.IsSelected);

      var doneViewModel = GetPage<IxneZoDonePageViewModel>();

      userSummaryPage.UserGuide = UserInterfaceConstants.UserAddWizardUserGuide;
      doneViewModel.UserGuide = UserInterfaceConstants.UserAddWizardUserGuide;

      // Copies the email so the summary shows the address the invitation would go to.
      userSummaryPage.Email = basicInformationPage.Email;
   }

   /// <summary>
   /// Prepares the page that was just entered, then refreshes all step subtitles.
   /// </summary>
   protected override async Task OnPageChanged(IxneZoWizardPageBase? previousPage = null)
   {
      // Going back from the summary to the keys page leaves that page as it was, skipping its
      // initialization, refresh and the subtitle update.
      if (previousPage is UserSummaryPageViewModel && CurrentPage is EditUserKeysViewModel)
      {
         return;
      }

      if (CurrentPage is EditUserBasicInformationViewModel basicViewModel)
      {
         basicViewModel.IsEnabled = true;
      }
      else if (CurrentPage is EditUserRolesViewModel)
      {
         // Coming back to roles from keys resets the keys page, so it is rebuilt from whatever
         // roles are selected next.
         await InitializePage<EditUserRolesViewModel>();

         if (previousPage is EditUserKeysViewModel previousKeys)
         {
            previousKeys.Reset();
         }
      }
      else if (CurrentPage is EditUserKeysViewModel)
      {
         await InitializePage<EditUserKeysViewModel>();

         var editUserKeysViewModel = GetPage<EditUserKeysViewModel>();
         var editUserRolesViewModel = GetPage<EditUserRolesViewModel>();

         // Only selected user roles are passed to the keys page. Administrator roles are not
         // included in this set.
         var selectedRoles = editUserRolesViewModel.UserRoles.Where(x => x.IsSelected);
         var allSelectedRoleIds = selectedRoles.Select(x => x.Id).ToHashSet();

         await editUserKeysViewModel.Refresh(allSelectedRoleIds);
      }

      UpdateWizardStepsState();
   }

   /// <summary>
   /// Fails and shows a snackbar if any selected role among all the roles has validity-period
   /// errors.
   /// </summary>
   private bool ValidateRolesValidityPeriods()
   {
      var c = GetPage<EditUserRolesViewModel>();

      var userRoles = c.AllRoles
               .Where(r => r.IsSelected);

      var invalidValidityPeriod = userRoles
               .Any(selectedRole => selectedRole.HasValidityPeriodErrors());

      if (invalidValidityPeriod)
      {
         ShowSnackbar(UsersStrings.CorrectInvalidInformationToProceed);
         return false;
      }

      return true;
   }

   private bool ValidateUserKeys()
   {
      var keyAndRights = GetPage<EditUserKeysViewModel>();

      // The helper returns a pair: Item1 tells whether the keys are valid and Item2 holds the
      // message to show when they are not.
      var validateInfo = _userRouteValidationHelper.ValidateUserKeys(
         keyAndRights,
         false,
         GetPage<EditUserRolesViewModel>(),
         null);

      if (validateInfo.Item1 == false)
      {
         // When a K5 key container failed on one of these two validity-period messages, the
         // validity periods are made visible on the key sources control.
         if (keyAndRights.K5KeyItemContainerViewModels.Any(o =>
             o.KeySourceItemContainerViewModel.ValidationErrorMessage == UsersStrings.AllSourcesMustHaveTheSameValidityPeriod ||
             o.KeySourceItemContainerViewModel.ValidationErrorMessage == UsersStrings.EachSourceCanOnlyHaveOneValidityPeriod))
         {
            keyAndRights.KeySourcesControlViewModel.AreValidityPeriodsVisible = true;
         }

         ShowSnackbar(validateInfo.Item2);
      }

      return validateInfo.Item1;
   }

   /// <summary>
   /// This method validates the step where you select the roles you want to give the user
   /// </summary>
   /// <returns>Returns true if all information has been validated</returns>
   private bool ValidateRoleTimeZones()
   {
      var c = GetPage<EditUserRolesViewModel>();

      // A selected role with no time zone, in either list, fails validation. Unselected roles are
      // not checked.
      if ((c.UserRoles.Any(userRoleControlViewModel => string.IsNullOrEmpty(userRoleControlViewModel.SelectedTimeZone) && userRoleControlViewModel.IsSelected)) ||
         c.AdministratorRoles.Any(userRoleControlViewModel => string.IsNullOrEmpty(userRoleControlViewModel.SelectedTimeZone) && userRoleControlViewModel.IsSelected))
      {
         ShowSnackbar(UsersStrings.CorrectInvalidInformationToProceed);
         return false;
      }

      return true;
   }

   private RecordBuckets GetRolesInformation()
   {
      var editUserRolesViewModel = GetPage<EditUserRolesViewModel>();

      // Role information is built by the shared helper from the keys and roles pages, with null as
      // its third argument.
      return UserRouteRoleHelper.GetRolesInformation(
         GetPage<EditUserKeysViewModel>(),
         editUserRolesViewModel,
         null);
   }

   /// <summary>
   /// Recomputes the subtitles of the three editable steps. The summary step has none.
   /// </summary>
   private void UpdateWizardStepsState()
   {
      UpdateBasicInformationStepState();
      UpdateRolesStepState();
      UpdateKeysStepState();
   }

   private void UpdateBasicInformationStepState()
   {
      var informationViewModel = GetPage<EditUserBasicInformationViewModel>();
      // A step that has not been reached yet shows no subtitle.
      if (!_userRouteStepStateHelper.IsStepReached(this, typeof(EditUserBasicInformationViewModel)))
      {
         informationViewModel.PageSubTitle = string.Empty;
         return;
      }

      informationViewModel.PageSubTitle = _userRouteStepStateHelper.GetBasicInformationSubtitle(informationViewModel);
   }

   private void UpdateRolesStepState()
   {
      var rolesViewModel = GetPage<EditUserRolesViewModel>();
      // Same rule as for basic information: the subtitle is blank until the roles step is reached.
      if (!_userRouteStepStateHelper.IsStepReached(this, typeof(EditUserRolesViewModel)))
      {
         rolesViewModel.PageSubTitle = string.Empty;
         return;
      }
      rolesViewModel.PageSubTitle = _userRouteStepStateHelper.GetRolesSubtitle(rolesViewModel);
   }

   private void UpdateKeysStepState()
   {
      var keysViewModel = GetPage<EditUserKeysViewModel>();
      // Same rule for the keys step. Once it is reached, the helper builds the subtitle from the
      // keys page.
      if (!_userRouteStepStateHelper.IsStepReached(this, typeof(EditUserKeysViewModel)))
      {
         keysViewModel.PageSubTitle = string.Empty;
         return;
      }

      keysViewModel.PageSubTitle = _userRouteStepStateHelper.GetKeysSubtitle(keysViewModel);
   }
}
