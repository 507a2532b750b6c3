/*
 * Drives the edit-user wizard. It builds five wizard pages (basic information, private premises,
 * roles, keys and summary) for the user in UserId. As the user edits, it keeps each step's warning
 * and subtitle current, validates everything before the summary, and turns page state into an
 * InvitationContext. RegisterEvents routes page and collection change notifications to the
 * Update*StepState methods and keeps one disposable per watched collection, so a replaced
 * collection is dropped before tracking restarts. CacheData snapshots page state into the _cached
 * fields that GetCachedParameters reads, while GetParameters builds the context live from the
 * pages and also picks the invitation method.
 */
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.Users.Helpers;
using dalbeNia.wpf.IxneZo.Users.Private;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.Users;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Users
{
	public class EditUserRoute : IxneZoRouteViewModelBase<AccessFilteredProvider, InvitationContext>
	{
		#region Internal properties

		/// <summary>
		/// Copied into the four editing pages inside GetWizardSteps, so it must be assigned before
		/// the wizard steps are built.
		/// </summary>
		internal Guid UserId { get; set; }

		#endregion

		#region Private properties

		/// <summary>
		/// True when at least one administrator role is ticked on the roles page. It feeds the
		/// summary's invitation flags.
		/// </summary>
		private bool IsAdminRolesSelected => GetPage<EditUserRolesViewModel>().AdministratorRoles
			.Any(x => x.IsSelected);

		#endregion

		#region Fields

		private readonly IViewModelLocator _viewModelLocator;
		private readonly IKeyProgrammingEventHandler _keyProgrammingEventHandler;
		private readonly IProgrammingQueueManager _programmingQueueManager;
		private readonly IUserRouteChecker _userRouteHelper;
		private readonly IUserRouteStepStateHelper _userRouteStepStateHelper;
		private readonly IMessenger _messenger;
		/// <summary>
		/// Used only for basic-information changes, so bursts of FirstName, LastName or HasErrors
		/// notifications lead to debounced step-state updates instead of one update per
		/// notification.
		/// </summary>
		private readonly Debouncer _debouncer = new Debouncer();

		/// <summary>
		/// This field and the other _cached fields are filled only by CacheData and read by
		/// GetCachedParameters. Until CacheData runs, this field and the roles and user fields stay
		/// null.
		/// </summary>
		private LockBatch? _cachedUserKey;

		private RecordBuckets? _cachedRolesInformation;
		private UserProfile? _cachedUserInformation;
		private bool _isRefreshingKeys;
		private bool _refreshKeysPending;
		/// <summary>
		/// Set by OnPageChanged whenever the summary page is entered from another page.
		/// GoToPreviousPage uses it to return there instead of restarting the route.
		/// </summary>
		private IxneZoWizardPageBase? _previousPageBeforeSummary;

		private IEnumerable<BlocklistKey> _cachedKeyFobs = Array.Empty<BlocklistKey>();
		private List<RoleDefinition> _cachedPrivatePremisesInformation = [];

		/// <summary>
		/// One live subscription per watched collection. UpdateSubscription disposes the old one
		/// when a page replaces its collection, and Dispose releases all six.
		/// </summary>
		private IDisposable? _privatePremisesSubscription;
		private IDisposable? _userRolesSubscription;
		private IDisposable? _adminRolesSubscription;
		private IDisposable? _sharedRolesSubscription;
		private IDisposable? _keyFobSubscription;
		private IDisposable? _k5KeySubscription;

		#endregion

		#region Constructors

		public EditUserRoute(IValueFactory routeWorkLocator,
			IViewModelLocator viewModelLocator,
			IUserRouteChecker userRouteHelper,
			IKeyProgrammingEventHandler keyProgrammingEventHandler,
			IProgrammingQueueManager programmingQueueManager,
			IUserRouteStepStateHelper userRouteStepStateHelper,
			IMessenger messenger,
			ISnackbarMessageQueue snackbarMessageQueue,
			IDispatcherHelper dispatcherHelper,
			ILocalizationService localizationService)
			: base(routeWorkLocator, messenger, snackbarMessageQueue, dispatcherHelper, localizationService)
		{
			_viewModelLocator = viewModelLocator;
			_keyProgrammingEventHandler = keyProgrammingEventHandler;
			_programmingQueueManager = programmingQueueManager;
			_messenger = messenger;
			_userRouteHelper = userRouteHelper;
			_userRouteStepStateHelper = userRouteStepStateHelper;

			IsEditMode = true;

			// Lets other code ask the wizard to jump straight to the roles page.
			// AbortRouteExecution unregisters it.
			messenger.Register<EditUserRoute, OpenWizardPageMessage<EditUserRolesViewModel>>(this, GoToPage);
		}

		#endregion

		/// <summary>
		/// Tears down the route. It disposes the key programming handler, the debouncer and three
		/// editing pages, and drops the messenger registration. ClearProgrammingAsync is started
		/// but its task is not awaited before the base abort runs.
		/// </summary>
		public override Task AbortRouteExecution()
		{
			_keyProgrammingEventHandler.Dispose();

			_debouncer.Dispose();

			_messenger.Unregister<OpenWizardPageMessage<EditUserRolesViewModel>>(this);

			GetPage<EditUserPrivatePremisesViewModel>().Dispose();
			GetPage<EditUserRolesViewModel>().Dispose();
			GetPage<EditUserKeysViewModel>().Dispose();

			_programmingQueueManager.ClearProgrammingAsync();

			return base.AbortRouteExecution();
		}

		/// <summary>
		/// Takes a snapshot of every editing page into the _cached fields. The values match what
		/// GetParameters would build, except that no invitation method is stored. HasSharedRoles is
		/// pushed to the basic-information page first, so it reflects the current roles page.
		/// </summary>
		public override void CacheData()
		{
			var editUserBasicInformationViewModel = GetPage<EditUserBasicInformationViewModel>();
			var editPrivatePremisesViewModel = GetPage<EditUserPrivatePremisesViewModel>();
			var editUserRolesViewModel = GetPage<EditUserRolesViewModel>();
			var editUserKeysViewModel = GetPage<EditUserKeysViewModel>();

			editUserBasicInformationViewModel.HasSharedRoles = editUserRolesViewModel.SharedRoles.Any();

			_cachedUserInformation = GetUserInformation(editUserBasicInformationViewModel);

			_cachedRolesInformation = UserRouteRoleHelper.GetRolesInformation(
				editUserKeysViewModel, editUserRolesViewModel, editPrivatePremisesViewModel);

			// With no phone key, an empty batch with Guid.Empty and no locks stands in, so the
			// cached key is never null after this runs.
			_cachedUserKey = editUserKeysViewModel.IsPhoneKeySelected
				? GetPhoneKey(editUserKeysViewModel)
				: new LockBatch(Guid.Empty, [], null);

			// Fobs are read when either ordinary key fobs or K5 keys are enabled. GetKeyFobs then
			// filters each list by its own flag.
			_cachedKeyFobs = editUserKeysViewModel.IsKeyFobSelected || editUserKeysViewModel.IsK5KeySelected
				? GetKeyFobs(editUserKeysViewModel)
				: [];

			_cachedPrivatePremisesInformation =
				UserRouteRoleHelper.GetPrivatePremisesList(editPrivatePremisesViewModel, editUserKeysViewModel);
		}

		public override void Dispose()
		{
			base.Dispose();

			_debouncer.Dispose();

			_privatePremisesSubscription?.Dispose();
			_userRolesSubscription?.Dispose();
			_adminRolesSubscription?.Dispose();
			_sharedRolesSubscription?.Dispose();
			_keyFobSubscription?.Dispose();
			_k5KeySubscription?.Dispose();
		}

		/// <summary>
		/// On the summary page, Previous goes back to the page the summary was opened from, or to
		/// basic information if none was recorded. On any other page it calls
		/// RaiseRouteStartFromBeginning.
		/// </summary>
		protected override async Task GoToPreviousPage()
		{
			if (CurrentPage is UserSummaryPageViewModel)
			{
				CurrentPage = _previousPageBeforeSummary ?? GetPage<EditUserBasicInformationViewModel>();

				return;
			}

			await RaiseRouteStartFromBeginning();
		}

		/// <summary>
		/// Wires change tracking for all editing pages before the base registration. Each
		/// page-level PropertyChanged handler rebuilds a collection subscription when the page
		/// swaps in a new collection instance. The direct subscriptions below cover the collections
		/// already present, and each one also runs its step update once immediately.
		/// </summary>
		protected override void RegisterEvents()
		{
			_keyProgrammingEventHandler.RegisterEvents(GetPage<IxneZoDonePageViewModel>());

			var editUserBasicInformationViewModel = GetPage<EditUserBasicInformationViewModel>();
			var editPrivatePremisesViewModel = GetPage<EditUserPrivatePremisesViewModel>();
			var editUserRolesViewModel = GetPage<EditUserRolesViewModel>();
			var editUserKeysViewModel = GetPage<EditUserKeysViewModel>();

			// One handler instance is shared by the initial and the re-created premises
			// subscriptions. The same delegate is therefore removed on dispose as was added.
			PropertyChangedEventHandler onPrivatePremisePropertyChanged = (_, _) => UpdatePrivatePremisesStepState();

			editUserBasicInformationViewModel.PropertyChanged += OnBasicInformationViewModelPropertyChanged;
			editPrivatePremisesViewModel.PropertyChanged += (_, e) =>
			{
				if (e.PropertyName == nameof(EditUserPrivatePremisesViewModel.PrivatePremises))
				{
					UpdateSubscription(ref _privatePremisesSubscription,
						SubscribeToCollection<UserEditPrivatePremiseItemViewModel>(editPrivatePremisesViewModel.PrivatePremises,
							onPrivatePremisePropertyChanged, UpdatePrivatePremisesStepState));
				}
			};

			// The user, administrator and shared role collections all share this delegate, so a
			// change in any of them reruns the roles step check.
			Action updateRolesAndKeys = UpdateRolesStepState;
			PropertyChangedEventHandler onRolePropertyChanged = (_, _) => updateRolesAndKeys();

			editUserRolesViewModel.PropertyChanged += (_, e) =>
			{
				switch (e.PropertyName)
				{
					case nameof(EditUserRolesViewModel.UserRoles):
						UpdateSubscription(ref _userRolesSubscription,
							SubscribeToCollection<UserRoleControlViewModel>(editUserRolesViewModel.UserRoles,
								onRolePropertyChanged, updateRolesAndKeys));
						break;
					case nameof(EditUserRolesViewModel.AdministratorRoles):
						UpdateSubscription(ref _adminRolesSubscription,
							SubscribeToCollection<UserRoleControlViewModel>(editUserRolesViewModel.AdministratorRoles,
								onRolePropertyChanged, updateRolesAndKeys));
						break;
					case nameof(EditUserRolesViewModel.SharedRoles):
						UpdateSubscription(ref _sharedRolesSubscription,
							SubscribeToCollection<UserRoleControlViewModel>(editUserRolesViewModel.SharedRoles,
								onRolePropertyChanged, updateRolesAndKeys));
						break;
				}
			};

			editUserKeysViewModel.PropertyChanged += OnEditUserKeysViewModelPropertyChanged;

			UpdateSubscription(ref _privatePremisesSubscription,
				SubscribeToCollection<UserEditPrivatePremiseItemViewModel>(editPrivatePremisesViewModel.PrivatePremises,
					onPrivatePremisePropertyChanged, UpdatePrivatePremisesStepState));

			UpdateSubscription(ref _userRolesSubscription,
				SubscribeToCollection<UserRoleControlViewModel>(editUserRolesViewModel.UserRoles,
					onRolePropertyChanged, updateRolesAndKeys));

			UpdateSubscription(ref _adminRolesSubscription,
				SubscribeToCollection<UserRoleControlViewModel>(editUserRolesViewModel.AdministratorRoles,
					onRolePropertyChanged, updateRolesAndKeys));

			UpdateSubscription(ref _sharedRolesSubscription,
				SubscribeToCollection<UserRoleControlViewModel>(editUserRolesViewModel.SharedRoles,
					onRolePropertyChanged, updateRolesAndKeys));

			// These initial key subscriptions react to any property change on a fob container. The
			// replacements made in OnEditUserKeysViewModelPropertyChanged react only to
			// IsKeyFobDeleted and KeySourceItemContainerViewModel.
			UpdateSubscription(ref _keyFobSubscription,
				SubscribeToCollection<KeyFobItemContainerViewModel>(editUserKeysViewModel.KeyFobItemContainerViewModels,
					(_, _) => UpdateKeysStepState(), UpdateKeysStepState));

			UpdateSubscription(ref _k5KeySubscription,
				SubscribeToCollection<KeyFobItemContainerViewModel>(editUserKeysViewModel.K5KeyItemContainerViewModels,
					(_, _) => UpdateKeysStepState(), UpdateKeysStepState));

			base.RegisterEvents();
		}

		/// <summary>
		/// Full validation runs only when the move targets the summary page or has no target page.
		/// Moves between editing pages are always allowed, so the user can leave an invalid step.
		/// </summary>
		protected override bool CanGoToNextPage()
		{
			if (NavigationTargetPage is IxneZoSummaryPageViewModel or null)
				return ValidateAll();

			return true;
		}

		/// <summary>
		/// Resolves fresh page view models and configures them for editing. Each editing page hides
		/// Next and shows a go-to-summary button with the change-summary text, so every page is one
		/// click from the summary. The premises page is resolved with the locator passed as an
		/// argument.
		/// </summary>
		protected override List<IxneZoWizardPageBase> GetWizardSteps()
		{
			var editUserBasicInformationViewModel = _viewModelLocator.Resolve<EditUserBasicInformationViewModel>();
			var editPrivatePremisesViewModel = _viewModelLocator.Resolve<EditUserPrivatePremisesViewModel>(_viewModelLocator);
			var editUserRolesViewModel = _viewModelLocator.Resolve<EditUserRolesViewModel>();
			var editUserKeysViewModel = _viewModelLocator.Resolve<EditUserKeysViewModel>();
			var userSummaryPageViewModel = _viewModelLocator.Resolve<UserSummaryPageViewModel>();

			editUserBasicInformationViewModel.UserId = UserId;
			editPrivatePremisesViewModel.UserId = UserId;
			editUserRolesViewModel.UserId = UserId;
			editUserKeysViewModel.UserId = UserId;

			editUserBasicInformationViewModel.PageSettings.IsNextButtonVisible = false;
			editUserBasicInformationViewModel.PageSettings.IsGoToSummaryButtonVisible = true;
			editUserBasicInformationViewModel.PageSettings.GoToSummaryButtonText = CommonStrings.ToChangeSummary;
			editUserBasicInformationViewModel.PageSettings.IsPreviousButtonVisible = true;

			editPrivatePremisesViewModel.PageSettings.IsNextButtonVisible = false;
			editPrivatePremisesViewModel.PageSettings.IsGoToSummaryButtonVisible = true;
			editPrivatePremisesViewModel.PageSettings.GoToSummaryButtonText = CommonStrings.ToChangeSummary;
			editPrivatePremisesViewModel.PageSettings.IsPreviousButtonVisible = true;

			editUserRolesViewModel.PageSettings.IsNextButtonVisible = false;
			editUserRolesViewModel.PageSettings.IsGoToSummaryButtonVisible = true;
			editUserRolesViewModel.PageSettings.GoToSummaryButtonText = CommonStrings.ToChangeSummary;
			editUserRolesViewModel.PageSettings.IsPreviousButtonVisible = true;

			editUserKeysViewModel.PageSettings.IsNextButtonVisible = false;
			editUserKeysViewModel.PageSettings.IsGoToSummaryButtonVisible = true;
			editUserKeysViewModel.PageSettings.GoToSummaryButtonText = CommonStrings.ToChangeSummary;
			editUserKeysViewModel.PageSettings.IsPreviousButtonVisible = true;

			userSummaryPageViewModel.PageSettings.IsPreviousButtonVisible = true;
			userSummaryPageViewModel.PageTitle = CommonStrings.ChangeSummary;
			userSummaryPageViewModel.IsDividerVisible = true;

			var pages = new List<IxneZoWizardPageBase>
			{
				editUserBasicInformationViewModel,
				editPrivatePremisesViewModel,
				editUserRolesViewModel,
				editUserKeysViewModel,
				userSummaryPageViewModel
			};

			// Marks every page as edit mode, in addition to IsEditMode set on the route in the
			// constructor.
			pages.ForEach(page => page.IsEditMode = true);

			return pages;
		}

		/// <summary>
		/// Prepares the summary after the base handling. The done page's user guide follows that
		/// page's own IsEditMode flag. The invitation row is shown when the user was never invited
		/// before and has a phone key, a fob that wants an invite, or an admin role. Sending is
		/// enabled only for a phone key or an admin role, so a key fob alone shows the invitation
		/// without enabling it.
		/// </summary>
		protected override async Task OnNavigatedToSummaryPage()
		{
			await base.OnNavigatedToSummaryPage();

			var editBasicInformationViewModel = GetPage<EditUserBasicInformationViewModel>();

			var userSummaryPageViewModel = GetPage<UserSummaryPageViewModel>();

			var editUserKeysViewModel = GetPage<EditUserKeysViewModel>();

			var ixneZoDonePageViewModel = GetPage<IxneZoDonePageViewModel>();

			ixneZoDonePageViewModel.UserGuide = ixneZoDonePageViewModel.IsEditMode
				? UserInterfaceConstants.UserEditWizardUserGuide
				: UserInterfaceConstants.UserAddWizardUserGuide;

			userSummaryPageViewModel.Email = editBasicInformationViewModel.Email;
			userSummaryPageViewModel.IsSignupInvitationVisible = !editBasicInformationViewModel.IsInvitedPreviously
				&& (editUserKeysViewModel.IsPhoneKeySelected || editUserKeysViewModel.IsInviteShownForKeyFob() || IsAdminRolesSelected);
			userSummaryPageViewModel.IsSendInvitationEnabled = !editBasicInformationViewModel.IsInvitedPreviously
				&& (editUserKeysViewModel.IsPhoneKeySelected || IsAdminRolesSelected);
		}

		/// <summary>
		/// Runs after each page change. Coming back from the summary to the keys page returns
		/// early, which skips both the key refresh and the step update, so the keys page keeps its
		/// current selections. Entering the keys page by any other route refreshes it with the
		/// currently selected role ids.
		/// </summary>
		protected override async Task OnPageChanged(IxneZoWizardPageBase? previousPage = null)
		{
			if (CurrentPage is UserSummaryPageViewModel && previousPage != null)
			{
				_previousPageBeforeSummary = previousPage;
			}

			if (previousPage is UserSummaryPageViewModel && CurrentPage is EditUserKeysViewModel)
			{
				return;
			}

			if (CurrentPage is EditUserKeysViewModel editUserKeysViewModel)
			{
				await editUserKeysViewModel.Refresh(GetSelectedRoleIds());
			}

			UpdateWizardStepsState();
		}

		/// <summary>
		/// A missing UserId on the page becomes Guid.Empty in the profile. All other fields are
		/// copied as they are.
		/// </summary>
		private static UserProfile GetUserInformation(EditUserBasicInformationViewModel viewModel)
		{
			return new UserProfile(viewModel.UserId ?? Guid.Empty, viewModel.Title, viewModel.FirstName, viewModel.LastName,
				viewModel.Email, viewModel.Info1, viewModel.Info2, viewModel.Language, viewModel.PhoneNumber,
				viewModel.Company, viewModel.EndDateOfEmployment);
		}

		/// <summary>
		/// Builds the phone key batch from the selected source items, leaving out Header and
		/// Separator entries. The same filter decides both which roles become assignments and which
		/// roles' locks are gathered, so the two lists stay aligned.
		/// </summary>
		private static LockBatch GetPhoneKey(EditUserKeysViewModel viewModel)
		{
			var locksForRoles = GetLocksForRoles(viewModel, viewModel.PhoneKeySourceItemContainerViewModel.SelectedKeyItems
				.Where(x => x.Type is not (KeySourceItemType.Header or KeySourceItemType.Separator))
				.Select(x => x.RoleId)
				.ToList());

			var selectedKeyItems = viewModel.PhoneKeySourceItemContainerViewModel
				.SelectedKeyItems
				.Where(x => x.Type is not (KeySourceItemType.Header or KeySourceItemType.Separator));

			return new LockBatch
			(
				viewModel.PhoneKeySourceItemContainerViewModel.KeyId,
				selectedKeyItems
					.Select(x => new RoleAssignment(x.RoleId, x.Name, KeySourceItemTypeToRoleTypeMapper.ToRoleType(x.Type)))
					.ToList(),
				locksForRoles
			);
		}

		/// <summary>
		/// Merges the ordinary fob list and the K5 list, each included only if its selection flag
		/// is set. It then drops containers marked deleted or with a null BlocklistGroup. Each
		/// remaining container becomes one BlocklistKey with its own role assignments and lock
		/// list, built like the phone key.
		/// </summary>
		private static List<BlocklistKey> GetKeyFobs(EditUserKeysViewModel viewModel)
		{
			var viewModelKeyFobItemContainerViewModels = viewModel.IsKeyFobSelected
				? viewModel.KeyFobItemContainerViewModels
				: Enumerable.Empty<KeyFobItemContainerViewModel>();

			var viewModelK5KeyItemContainerViewModels = viewModel.IsK5KeySelected
				? viewModel.K5KeyItemContainerViewModels
				: Enumerable.Empty<KeyFobItemContainerViewModel>();

			return viewModelKeyFobItemContainerViewModels
				.Concat(viewModelK5KeyItemContainerViewModels)
				.Where(item => !item.IsKeyFobDeleted && item.BlocklistGroup != null)
				.Select(viewModelKeyFobItemContainerViewModel =>
				{
					var locksForRoles = GetLocksForRoles(viewModel,
						viewModelKeyFobItemContainerViewModel.KeySourceItemContainerViewModel.SelectedKeyItems
							.Where(x => x.Type is not (KeySourceItemType.Header or KeySourceItemType.Separator))
							.Select(x => x.RoleId)
							.ToList());

					var selectedKeyItems = viewModelKeyFobItemContainerViewModel
						.KeySourceItemContainerViewModel
						.SelectedKeyItems
						.Where(x => x.Type is not (KeySourceItemType.Header or KeySourceItemType.Separator));

					return new BlocklistKey
					(
						viewModelKeyFobItemContainerViewModel.KeySourceItemContainerViewModel.KeyId,
						viewModelKeyFobItemContainerViewModel.GetBlocklistGroup()!,
						viewModelKeyFobItemContainerViewModel.Label,
						viewModelKeyFobItemContainerViewModel.SelectedKeyProgramActionType,
						viewModelKeyFobItemContainerViewModel.KeyState,
						selectedKeyItems
							.Select(x => new RoleAssignment(x.RoleId, x.Name, KeySourceItemTypeToRoleTypeMapper.ToRoleType(x.Type)))
							.ToList(),
						viewModelKeyFobItemContainerViewModel.KeySourceItemContainerViewModel.KeyType,
						locksForRoles
					);
				}).ToList();
		}

		/// <summary>
		/// Collects the locks of the selected roles whose id is in roleIds, without repeats by lock
		/// id. Example: role R1 with locks L1 and L2 plus role R2 with L2 and L3 gives L1, L2 and
		/// L3. Roles not in AllSelectedRoles contribute nothing.
		/// </summary>
		private static List<IIdentifiedItem> GetLocksForRoles(EditUserKeysViewModel viewModel, IEnumerable<Guid> roleIds)
		{
			return
				viewModel.AllSelectedRoles
					.Where(x => roleIds.Contains(x.Id))
					.SelectMany(x => x.AllLocks)
					.DistinctBy(x => x.Id)
					.ToList();
		}

		/// <summary>
		/// The new subscription is built as an argument before this body runs. Its initial
		/// onListChanged call therefore fires while the old subscription is still attached, and
		/// only then is the old one disposed.
		/// </summary>
		private static void UpdateSubscription(ref IDisposable? subscription, IDisposable? newSubscription)
		{
			subscription?.Dispose();

			subscription = newSubscription;
		}

		/// <summary>
		/// Adds onItemPropertyChanged to every current item and, for observable collections, moves
		/// that handler from removed items to added ones on each change before calling
		/// onListChanged. onListChanged also runs once at subscribe time. The returned disposable
		/// removes the collection handler and the item handler from the items present at dispose
		/// time. A null collection yields a disposable that does nothing.
		/// </summary>
		private static IDisposable? SubscribeToCollection<T>(IEnumerable<T> collection,
			PropertyChangedEventHandler onItemPropertyChanged,
			Action onListChanged) where T : INotifyPropertyChanged
		{
			if (collection == null)
				return new DisposableAction(() => { });

			NotifyCollectionChangedEventHandler? collectionChangedHandler = null;

			if (collection is INotifyCollectionChanged observableCollection)
			{
				collectionChangedHandler = (_, e) =>
				{
					if (e.OldItems != null)
						foreach (T item in e.OldItems)
							item.PropertyChanged -= onItemPropertyChanged;

					if (e.NewItems != null)
						foreach (T item in e.NewItems)
							item.PropertyChanged += onItemPropertyChanged;

					onListChanged();
				};

				observableCollection.CollectionChanged += collectionChangedHandler;
			}

			foreach (var item in collection)
				item.PropertyChanged += onItemPropertyChanged;

			onListChanged();

			return new DisposableAction(() =>
			{
				if (collection is INotifyCollectionChanged notifyCollection && collectionChangedHandler != null)
					notifyCollection.CollectionChanged -= collectionChangedHandler;

				foreach (var item in collection)
					item.PropertyChanged -= onItemPropertyChanged;
			});
		}

		/// <summary>
		/// Depends on CacheData having run, because the cached fields are passed with the
		/// null-forgiving operator. The invitation method is always DoNotSend here, while
		/// GetParameters picks Email when sending an invitation is enabled.
		/// </summary>
		protected override InvitationContext GetCachedParameters()
		{
			return new InvitationContext(
					_cachedUserInformation!,
					_cachedRolesInformation!,
					_cachedUserKey!,
					_cachedKeyFobs.ToList(),
					_cachedPrivatePremisesInformation,
					RegistrationInvitationMethod.DoNotSend
				);
		}

		/// <summary>
		/// Recomputes the warning and subtitle of all four editing steps in page order.
		/// </summary>
		private void UpdateWizardStepsState()
		{
			UpdateBasicInformationStepState();
			UpdatePrivatePremisesStepState();
			UpdateRolesStepState();
			UpdateKeysStepState();
		}

		/// <summary>
		/// With no validation errors, the warning is cleared and a summary subtitle is shown.
		/// Otherwise the warning separates missing data from invalid data. A blank email, or a
		/// blank first or last name that also carries an error, counts as missing. Example: a
		/// non-blank first name that has an error, with email filled, yields InformationInvalid.
		/// </summary>
		private void UpdateBasicInformationStepState()
		{
			var editUserBasicInformationViewModel = GetPage<EditUserBasicInformationViewModel>();
			INotifyDataErrorInfo viewModelErrorInfo = editUserBasicInformationViewModel;

			if (!viewModelErrorInfo.HasErrors)
			{
				editUserBasicInformationViewModel.PageWarning = string.Empty;
				editUserBasicInformationViewModel.PageSubTitle =
					_userRouteStepStateHelper.GetBasicInformationSubtitle(editUserBasicInformationViewModel);

				return;
			}

			var isInformationMissing = string.IsNullOrWhiteSpace(editUserBasicInformationViewModel.Email)
				|| (string.IsNullOrWhiteSpace(editUserBasicInformationViewModel.FirstName)
					&& viewModelErrorInfo.GetErrors("FirstName").Cast<object>().Any())
				|| (string.IsNullOrWhiteSpace(editUserBasicInformationViewModel.LastName)
					&& viewModelErrorInfo.GetErrors("LastName").Cast<object>().Any());

			editUserBasicInformationViewModel.PageWarning = isInformationMissing
				? SharedStrings.InformationMissing
				: SharedStrings.InformationInvalid;
			editUserBasicInformationViewModel.PageSubTitle = string.Empty;
		}

		/// <summary>
		/// Validity periods are checked before time zones. Either failure shows InformationInvalid
		/// and clears the subtitle. The checks pass false, so live updates never raise a snackbar.
		/// </summary>
		private void UpdatePrivatePremisesStepState()
		{
			var editPrivatePremisesViewModel = GetPage<EditUserPrivatePremisesViewModel>();

			if (!ValidatePrivatePremisesValidityPeriods(false))
			{
				editPrivatePremisesViewModel.PageWarning = SharedStrings.InformationInvalid;
				editPrivatePremisesViewModel.PageSubTitle = string.Empty;

				return;
			}

			if (!ValidatePrivatePremiseTimeZones(false))
			{
				editPrivatePremisesViewModel.PageWarning = SharedStrings.InformationInvalid;
				editPrivatePremisesViewModel.PageSubTitle = string.Empty;

				return;
			}

			editPrivatePremisesViewModel.PageWarning = string.Empty;
			editPrivatePremisesViewModel.PageSubTitle = _userRouteStepStateHelper.GetPrivatePremisesSubtitle(editPrivatePremisesViewModel);
		}

		/// <summary>
		/// Same pattern as the premises step, applied to role validity periods and then role time
		/// zones.
		/// </summary>
		private void UpdateRolesStepState()
		{
			var editUserRolesViewModel = GetPage<EditUserRolesViewModel>();

			if (!ValidateRolesValidityPeriods(false))
			{
				editUserRolesViewModel.PageWarning = SharedStrings.InformationInvalid;
				editUserRolesViewModel.PageSubTitle = string.Empty;
				return;
			}

			if (!ValidateRoleTimeZones(false))
			{
				editUserRolesViewModel.PageWarning = SharedStrings.InformationInvalid;
				editUserRolesViewModel.PageSubTitle = string.Empty;
				return;
			}

			editUserRolesViewModel.PageWarning = string.Empty;
			editUserRolesViewModel.PageSubTitle = _userRouteStepStateHelper.GetRolesSubtitle(editUserRolesViewModel);
		}

		/// <summary>
		/// The key check goes through ValidateUserKeys, which reads GetCachedParameters, so the
		/// result depends on the latest CacheData snapshot as well as the live keys page.
		/// </summary>
		private void UpdateKeysStepState()
		{
			var editUserKeysViewModel = GetPage<EditUserKeysViewModel>();

			if (!ValidateUserKeys(false))
			{
				editUserKeysViewModel.PageWarning = SharedStrings.InformationInvalid;
				editUserKeysViewModel.PageSubTitle = string.Empty;
				return;
			}

			editUserKeysViewModel.PageWarning = string.Empty;

			editUserKeysViewModel.PageSubTitle = _userRouteStepStateHelper.GetKeysSubtitle(editUserKeysViewModel);
		}

		/// <summary>
		/// The checks run in order and stop at the first failure. Only that failing check shows its
		/// snackbar, so the user sees one message at a time.
		/// </summary>
		private bool ValidateAll()
		{
			return
				GetPage<EditUserBasicInformationViewModel>().ValidateAll(true, false) &&
				ValidatePrivatePremisesValidityPeriods() &&
				ValidatePrivatePremiseTimeZones() &&
				ValidateRolesValidityPeriods() &&
				ValidateRoleTimeZones() &&
				ValidateUserKeys();
		}

		/// <summary>
		/// isModify compares the batch id from the cached context with Guid.Empty. If GetOptions
		/// yields null, the lifted comparison is true and the keys are treated as a modification.
		/// When a K5 container fails with one of the two validity-period messages, the validity
		/// period columns are made visible so the error can be seen.
		/// </summary>
		private bool ValidateUserKeys(bool showSnackbar = true)
		{
			var viewModel = GetPage<EditUserKeysViewModel>();

			var parameters = GetCachedParameters();

			var isModify = parameters?.GetOptions()?.BatchId != Guid.Empty;

			var validationResultTypeAndErrorMessage = new UserRouteValidationHelper()
				.ValidateUserKeys(
					viewModel,
					isModify,
					GetPage<EditUserRolesViewModel>(),
					GetPage<EditUserPrivatePremisesViewModel>());

			if (validationResultTypeAndErrorMessage.Item1)
			{
				return true;
			}

			if (viewModel.K5KeyItemContainerViewModels.Any(o =>
			{
				return o.KeySourceItemContainerViewModel.ValidationErrorMessage == UsersStrings.AllSourcesMustHaveTheSameValidityPeriod
				|| o.KeySourceItemContainerViewModel.ValidationErrorMessage == UsersStrings.EachSourceCanOnlyHaveOneValidityPeriod;
			}))
			{
				viewModel.KeySourcesControlViewModel.AreValidityPeriodsVisible = true;
			}

			if (showSnackbar)
			{
				ShowSnackbar(validationResultTypeAndErrorMessage.Item2);
			}

			return false;
		}

		/// <summary>
		/// Compares live and cached parameters through the route checker. Any private-role time
		/// zone with an empty Description counts as missing and fails the check.
		/// </summary>
		private bool ValidatePrivatePremiseTimeZones(bool showSnackbar = true)
		{
			var parameters = GetParameters();
			var cachedParameters = GetCachedParameters();
			var timeZoneValidation = _userRouteHelper.TimeZoneValidation(parameters, cachedParameters);

			var privatePremises = _userRouteHelper.GetTimeZonesToValidate(parameters, cachedParameters, timeZoneValidation)
				.RoleTimeZones
				.Where(o => o.Role == JaldaTra.Shared.Roles.RoleType.Private);

			if (privatePremises.Any(o => string.IsNullOrEmpty(o.Description)))
			{
				if (showSnackbar)
				{
					ShowSnackbar(UsersStrings.CorrectInvalidInformationToProceed);
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// Like the premises check, but an empty Description on any role time zone or key time zone
		/// fails it, whatever the role type.
		/// </summary>
		private bool ValidateRoleTimeZones(bool showSnackbar = true)
		{
			var parameters = GetParameters();
			var cachedParameters = GetCachedParameters();
			var timeZoneValidation = _userRouteHelper.TimeZoneValidation(parameters, cachedParameters);
			var sources = _userRouteHelper.GetTimeZonesToValidate(parameters, cachedParameters, timeZoneValidation);

			var missingTimeZones = sources.RoleTimeZones.Any(o => string.IsNullOrEmpty(o.Description))
				|| sources.KeyTimeZones.Any(o => string.IsNullOrEmpty(o.Description));

			if (missingTimeZones)
			{
				if (showSnackbar)
				{
					ShowSnackbar(UsersStrings.CorrectInvalidInformationToProceed);
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// Only selected roles count. An unselected role with validity-period errors does not block
		/// progress.
		/// </summary>
		private bool ValidateRolesValidityPeriods(bool showSnackbar = true)
		{
			var roles = GetPage<EditUserRolesViewModel>().AllRoles.Where(x => x.IsSelected);

			if (roles.Any(selectedRole => selectedRole.HasValidityPeriodErrors()))
			{
				if (showSnackbar)
				{
					ShowSnackbar(UsersStrings.CorrectInvalidInformationToProceed);
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// Only selected private premises are checked, so an unselected premise with
		/// validity-period errors does not block progress.
		/// </summary>
		private bool ValidatePrivatePremisesValidityPeriods(bool showSnackbar = true)
		{
			var privatePremisesModels = GetPage<EditUserPrivatePremisesViewModel>().PrivatePremises.Where(x => x.IsSelected);

			if (privatePremisesModels.Any(selectedRole => selectedRole.HasValidityPeriodErrors()))
			{
				if (showSnackbar)
				{
					ShowSnackbar(UsersStrings.CorrectInvalidInformationToProceed);
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// Only name changes and changes to the error state trigger the debounced basic-information
		/// update. Other fields such as Email update the step only when the basic-information page
		/// raises HasErrors.
		/// </summary>
		private void OnBasicInformationViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(EditUserBasicInformationViewModel.FirstName):
				case nameof(EditUserBasicInformationViewModel.LastName):
				case nameof(EditUserBasicInformationViewModel.HasErrors):
					_debouncer.Debounce(UpdateBasicInformationStepState);
					break;
			}
		}

		/// <summary>
		/// Selection toggles recompute the keys step at once. When the page replaces a fob or K5
		/// collection, the subscription is rebuilt from the sender, and its item handler reacts
		/// only to deletion or a swapped key source container.
		/// </summary>
		private void OnEditUserKeysViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(EditUserKeysViewModel.IsKeyFobSelected):
				case nameof(EditUserKeysViewModel.IsK5KeySelected):
				case nameof(EditUserKeysViewModel.IsPhoneKeySelected):
					UpdateKeysStepState();
					break;
				case nameof(EditUserKeysViewModel.KeyFobItemContainerViewModels):
					UpdateSubscription(ref _keyFobSubscription, SubscribeToCollection<KeyFobItemContainerViewModel>(
						((EditUserKeysViewModel)sender!).KeyFobItemContainerViewModels,
							(_, e) =>
							{
								if (e.PropertyName == "IsKeyFobDeleted" || e.PropertyName == "KeySourceItemContainerViewModel")
								{
									UpdateKeysStepState();
								}
							},
						UpdateKeysStepState));
					break;
				case nameof(EditUserKeysViewModel.K5KeyItemContainerViewModels):
					UpdateSubscription(ref _k5KeySubscription, SubscribeToCollection<KeyFobItemContainerViewModel>(
						((EditUserKeysViewModel)sender!).K5KeyItemContainerViewModels,
							(_, e) =>
							{
								if (e.PropertyName == "IsKeyFobDeleted" || e.PropertyName == "KeySourceItemContainerViewModel")
								{
									UpdateKeysStepState();
								}
							},
						UpdateKeysStepState));
					break;
			}
		}

		/// <summary>
		/// Handler for the OpenWizardPageMessage registered in the constructor. It makes the roles
		/// page current without any validation.
		/// </summary>
		private void GoToPage(object sender, OpenWizardPageMessage<EditUserRolesViewModel> obj)
		{
			CurrentPage = GetPage<EditUserRolesViewModel>();
		}

		/// <summary>
		/// Unions the selected user roles, the selected shared roles and the private roles of the
		/// selected premises, with duplicates removed. Administrator roles are not included.
		/// Example: user roles {A}, shared roles {A, B} and premises role {C} give {A, B, C}.
		/// </summary>
		private HashSet<Guid> GetSelectedRoleIds()
		{
			var editUserRolesViewModel = GetPage<EditUserRolesViewModel>();

			var ids = editUserRolesViewModel.UserRoles.Where(x => x.IsSelected).Select(x => x.Id)
				.ToHashSet();

			ids.UnionWith(editUserRolesViewModel.SharedRoles.Where(o => o.IsSelected).Select(x => x.Id));

			ids.UnionWith(GetPage<EditUserPrivatePremisesViewModel>().PrivatePremises.Where(x => x.IsSelected)
				.Select(x => x.PrivateRole.Id));

			return ids;
		}

		/// <summary>
		/// Builds the context straight from the current page state, the same way CacheData does. It
		/// also chooses Email invitation only when the summary has sending enabled, which
		/// OnNavigatedToSummaryPage decides.
		/// </summary>
		protected override InvitationContext GetParameters()
		{
			var editUserBasicInformationViewModel = GetPage<EditUserBasicInformationViewModel>();
			var editPrivatePremisesViewModel = GetPage<EditUserPrivatePremisesViewModel>();
			var editUserRolesViewModel = GetPage<EditUserRolesViewModel>();
			var editUserKeysViewModel = GetPage<EditUserKeysViewModel>();
			var userSummaryPageViewModel = GetPage<UserSummaryPageViewModel>();

			var isKeyFobSelected = editUserKeysViewModel.IsKeyFobSelected || editUserKeysViewModel.IsK5KeySelected;

			var userKey = editUserKeysViewModel.IsPhoneKeySelected
				? GetPhoneKey(editUserKeysViewModel)
				: new LockBatch(Guid.Empty, [], null);

			List<BlocklistKey> keyFobData = isKeyFobSelected
				? GetKeyFobs(editUserKeysViewModel)
				: [];

			return new InvitationContext(
				GetUserInformation(editUserBasicInformationViewModel),
				UserRouteRoleHelper.GetRolesInformation(editUserKeysViewModel, editUserRolesViewModel, editPrivatePremisesViewModel),
				userKey,
				keyFobData,
				UserRouteRoleHelper.GetPrivatePremisesList(editPrivatePremisesViewModel, editUserKeysViewModel),
				userSummaryPageViewModel.IsSendInvitationEnabled
					? RegistrationInvitationMethod.Email
					: RegistrationInvitationMethod.DoNotSend);
		}
	}
}
