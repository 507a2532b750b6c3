/*
 * Builds one shared PropertyChangedEventArgs object per property name and keeps it in a static
 * member of the same name, so change notifications can reuse a ready-made instance instead of
 * allocating a new one on every raise. All of the work happens in a single static constructor,
 * which the runtime runs once, before the first read of any static member of the class, and which
 * assigns the members one after another in a single pass. No assignment reads another member, so
 * the list has no internal order and entries can be added, removed or moved without affecting the
 * rest. Other code only reads these members; the class is static and internal, so it has no
 * instances and is reachable only inside this assembly.
 */
namespace CommunityToolkit.Mvvm.ComponentModel.__Internals
{
    internal static partial class __KnownINotifyPropertyChangedArgs
    {
        /// <summary>
        /// Runs once per application domain, triggered by the first read of any static member.
        /// Because an explicit static constructor exists, the runtime does not mark the type
        /// beforefieldinit, so initialization happens at that first access and not at some earlier
        /// point of the runtime's choosing. If any statement here threw, the runtime would wrap it
        /// in a TypeInitializationException and every later access to the class would fail the same
        /// way, so the body should stay limited to constructing args from literals.
        /// </summary>
        static __KnownINotifyPropertyChangedArgs()
        {
            // Each statement has one fixed shape: the member on the left and the string literal on
            // the right carry the same name, and that string becomes the object's PropertyName. A
            // listener such as the WPF binding engine compares PropertyName with the property it
            // watches, so raising this object refreshes only bindings to a property called
            // IsBusyCount. If the literal and the real property name ever differ, nothing throws;
            // the bindings just stop refreshing.
            IsBusyCount = new global::System.ComponentModel.PropertyChangedEventArgs("IsBusyCount");
            // The global:: prefix makes the type lookup start at the root namespace. Inside this
            // class, simple names resolve to the class's own members first, so without the prefix
            // a member or namespace called System could capture the name. Members such as Type and
            // Environment are assigned further down, so the fully qualified form keeps every
            // constructor call pointing at the framework type.
            IsBusyText = new global::System.ComponentModel.PropertyChangedEventArgs("IsBusyText");
            // PropertyName has no setter, so one instance can be handed to every raise for IsBusy
            // and no handler can change the name the next handler sees. Sharing is where the
            // saving comes from: a property toggled 500 times raises 500 events that all carry
            // this same object, where building args at each raise would allocate 500.
            IsBusy = new global::System.ComponentModel.PropertyChangedEventArgs("IsBusy");
            PageState = new global::System.ComponentModel.PropertyChangedEventArgs("PageState");
            // IsSnackbarActive and SnackbarMessage are two independent names. If showing a message
            // means setting the text and then the flag, a listener reacting to IsSnackbarActive
            // sees the new text only if SnackbarMessage was set first, because each raise reports
            // one property and the listener reads current values back from the source.
            IsSnackbarActive = new global::System.ComponentModel.PropertyChangedEventArgs("IsSnackbarActive");
            SnackbarMessage = new global::System.ComponentModel.PropertyChangedEventArgs("SnackbarMessage");
            // A name has no namespace or type part. Header means a property called Header on
            // whichever object raises the event, so two unrelated sources that both expose Header
            // would both be served by this one object, and a listener watching several sources has
            // to look at the sender to tell them apart.
            Header = new global::System.ComponentModel.PropertyChangedEventArgs("Header");
            ShowErrorIcon = new global::System.ComponentModel.PropertyChangedEventArgs("ShowErrorIcon");
            ShowWarningIcon = new global::System.ComponentModel.PropertyChangedEventArgs("ShowWarningIcon");
            // A name such as IsSelected carries no value. The event says only that the property
            // changed, and the listener reads the new value back from the raising object
            // afterwards, so the property must already hold its new value when this object is
            // raised. Raising it first would make bindings re-read the old value.
            IsSelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsSelected");
            AutomationId = new global::System.ComponentModel.PropertyChangedEventArgs("AutomationId");
            IsPopupOpen = new global::System.ComponentModel.PropertyChangedEventArgs("IsPopupOpen");
            // Names are compared as whole strings, not by prefix. IsDuplicatePageCommandVisible,
            // IsRenameCommandVisible and IsDeleteCommandVisible follow one pattern, but raising
            // one refreshes none of the others, so a change that hides all three commands needs
            // three raises.
            IsDuplicatePageCommandVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsDuplicatePageCommandVisible");
            IsRenameCommandVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsRenameCommandVisible");
            IsDeleteCommandVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsDeleteCommandVisible");
            // DeleteCommandLabel and DeleteCommandIcon are separate from IsDeleteCommandVisible.
            // Changing the label text, for example, refreshes only bindings to the label, so a
            // view that reacts to the visibility flag has to be notified separately.
            DeleteCommandLabel = new global::System.ComponentModel.PropertyChangedEventArgs("DeleteCommandLabel");
            DeleteCommandIcon = new global::System.ComponentModel.PropertyChangedEventArgs("DeleteCommandIcon");
            IsIconsVisibleInPopup = new global::System.ComponentModel.PropertyChangedEventArgs("IsIconsVisibleInPopup");
            // A new notifiable property needs one statement of this same shape anywhere in the
            // constructor. Placement among the others makes no difference, since no statement
            // depends on another and the whole body finishes before the class counts as
            // initialized.
            PageTitle = new global::System.ComponentModel.PropertyChangedEventArgs("PageTitle");
            Description = new global::System.ComponentModel.PropertyChangedEventArgs("Description");
            Icon = new global::System.ComponentModel.PropertyChangedEventArgs("Icon");
            // IsPinnedPage here and PinnedPage further down are distinct strings. Raising one does
            // not refresh a binding to the other, even though the names overlap.
            IsPinnedPage = new global::System.ComponentModel.PropertyChangedEventArgs("IsPinnedPage");
            ShowWarningDescription = new global::System.ComponentModel.PropertyChangedEventArgs("ShowWarningDescription");
            // For a collection-valued name such as TabPages, a raise tells bindings that the
            // property now refers to a different object. If the collection notifies its own item
            // changes, additions inside an existing collection reach the view through that
            // mechanism and do not need this object.
            TabPages = new global::System.ComponentModel.PropertyChangedEventArgs("TabPages");
            // Index names work like any other name: the event carries neither the old nor the new
            // index. A listener that needs the previous value, say when the index moves from 2 to
            // 0, must have stored it before the raise.
            SelectedTabPageIndex = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedTabPageIndex");
            // IsAddPageButtonVisible and NewPagePlaceholderText sit next to Pages and SelectedPage
            // below, but each is its own entry. Adding a page that changes the count, the
            // selection and the button state needs one raise per name that changed.
            IsAddPageButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsAddPageButtonVisible");
            NewPagePlaceholderText = new global::System.ComponentModel.PropertyChangedEventArgs("NewPagePlaceholderText");
            Pages = new global::System.ComponentModel.PropertyChangedEventArgs("Pages");
            PinnedPage = new global::System.ComponentModel.PropertyChangedEventArgs("PinnedPage");
            SelectedPage = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedPage");
            // SideBarControlType names a property by string only. Whatever type the property
            // actually has makes no difference to this object, so changing the property's type
            // needs no edit here, but renaming the property does.
            SideBarControlType = new global::System.ComponentModel.PropertyChangedEventArgs("SideBarControlType");
            // The button-state names from IsAbortButtonVisible to NextButtonText form a run of
            // visible, enabled and text flags. Each is its own string, so changing one button and
            // raising only its name leaves the other buttons' bindings alone, and a step change
            // that flips three flags has to raise three objects.
            IsAbortButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsAbortButtonVisible");
            IsCancelButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsCancelButtonVisible");
            IsDoWorkButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsDoWorkButtonVisible");
            IsFinishRouteButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsFinishRouteButtonVisible");
            // IsNextButtonEnabled only names the property. If a button takes its enabled state
            // from a command's CanExecute and not from a binding to this property, raising it has
            // no effect on that button; commands report through their own CanExecuteChanged event.
            IsNextButtonEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsNextButtonEnabled");
            IsNextButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsNextButtonVisible");
            IsPreviousButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsPreviousButtonVisible");
            IsGoToSummaryButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsGoToSummaryButtonVisible");
            // IsGoToSummaryButtonEnabled and GoToSummaryButtonText are independent. If the text
            // changes along with the enabled state, both names must be raised; raising one leaves
            // the other binding showing its previous value.
            IsGoToSummaryButtonEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsGoToSummaryButtonEnabled");
            GoToSummaryButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("GoToSummaryButtonText");
            NextButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("NextButtonText");
            IsFeedbackDone = new global::System.ComponentModel.PropertyChangedEventArgs("IsFeedbackDone");
            // PageInfoText and SummaryContent are text-like names that are raised in the same way
            // as data properties. Nothing here groups names, so refreshing several captions at
            // once takes one raise per caption.
            PageInfoText = new global::System.ComponentModel.PropertyChangedEventArgs("PageInfoText");
            SummaryContent = new global::System.ComponentModel.PropertyChangedEventArgs("SummaryContent");
            // IsEnabled, and further down IsVisible, Visibility, Name, Content, Command and
            // FontFamily, match names that WPF controls also use. The event names a property on
            // the raising source object only, so these refresh bindings to the source's properties
            // and do not touch a control's own dependency properties of the same name.
            IsEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsEnabled");
            IconState = new global::System.ComponentModel.PropertyChangedEventArgs("IconState");
            // IsInitialized here and IsInitializing further down differ only in their endings. As
            // separate strings, a listener waiting for one gets no notice from the other, so a
            // start-to-finish sequence that flips both needs both raised.
            IsInitialized = new global::System.ComponentModel.PropertyChangedEventArgs("IsInitialized");
            IsPageNumbersInitialized = new global::System.ComponentModel.PropertyChangedEventArgs("IsPageNumbersInitialized");
            // PageIndex, PageSettings, PageSubTitle and PageWarning share a prefix and nothing
            // else. The shared prefix has no meaning to listeners, which compare the full name.
            PageIndex = new global::System.ComponentModel.PropertyChangedEventArgs("PageIndex");
            PageSettings = new global::System.ComponentModel.PropertyChangedEventArgs("PageSettings");
            PageSubTitle = new global::System.ComponentModel.PropertyChangedEventArgs("PageSubTitle");
            PageWarning = new global::System.ComponentModel.PropertyChangedEventArgs("PageWarning");
            IsVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsVisible");
            // IsEditMode and, further down, IsEditing, IsEditable and IsEditingEnabled are four
            // separate strings. A view bound to one does not update when another is raised, even
            // if the source computes them from the same flag.
            IsEditMode = new global::System.ComponentModel.PropertyChangedEventArgs("IsEditMode");
            IsDividerVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsDividerVisible");
            IsLoadingBarVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsLoadingBarVisible");
            ListControl = new global::System.ComponentModel.PropertyChangedEventArgs("ListControl");
            // OverflowButtonBarIsEnabled puts the verb in the middle of the name. Only the exact
            // spelling matters: a listener expecting a name in the Is...Enabled pattern would not
            // match it.
            OverflowButtonBarIsEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("OverflowButtonBarIsEnabled");
            // Header and button-text names such as AdministratorRolesHeader and
            // ManageAdministratorRolesButtonText refresh only the bindings that use them. Text
            // that is fixed after the view is built never needs its name raised; text that can
            // change at run time does.
            AdministratorRolesHeader = new global::System.ComponentModel.PropertyChangedEventArgs("AdministratorRolesHeader");
            ManageAdministratorRolesButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("ManageAdministratorRolesButtonText");
            NoGridDataAvailableText = new global::System.ComponentModel.PropertyChangedEventArgs("NoGridDataAvailableText");
            IsCurrentUserRole = new global::System.ComponentModel.PropertyChangedEventArgs("IsCurrentUserRole");
            // UserCount is an ordinary name. If a text shows the count, say a change from 4 to 5
            // users, that text's own name has to be raised as well, because nothing here links a
            // derived value to what it comes from.
            UserCount = new global::System.ComponentModel.PropertyChangedEventArgs("UserCount");
            // Premises and PagesWithPremisesMissing are separate. Assigning a new premises list
            // does not refresh the derived list unless its own name is raised too.
            Premises = new global::System.ComponentModel.PropertyChangedEventArgs("Premises");
            PagesWithPremisesMissing = new global::System.ComponentModel.PropertyChangedEventArgs("PagesWithPremisesMissing");
            SelectPremisesSubText = new global::System.ComponentModel.PropertyChangedEventArgs("SelectPremisesSubText");
            // Short generic names such as State, Event, Note and Label are shared by every source
            // that raises them. A listener subscribed to several objects must check the sender as
            // well as PropertyName to know which State changed.
            State = new global::System.ComponentModel.PropertyChangedEventArgs("State");
            // For names that refer to nested objects, such as NodeViewerViewModel, a raise means
            // the reference changed. A binding whose path runs through the property, for example
            // NodeViewerViewModel.Title, then re-resolves the whole path from that step onward.
            NodeViewerViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("NodeViewerViewModel");
            CachedParameters = new global::System.ComponentModel.PropertyChangedEventArgs("CachedParameters");
            // AdministratorName and ShowEmptyError are independent. If the error flag follows from
            // the name being blank, editing the name must raise both, or the error display keeps
            // its previous state.
            AdministratorName = new global::System.ComponentModel.PropertyChangedEventArgs("AdministratorName");
            ShowEmptyError = new global::System.ComponentModel.PropertyChangedEventArgs("ShowEmptyError");
            AllowEditing = new global::System.ComponentModel.PropertyChangedEventArgs("AllowEditing");
            // AdministratorRolePremises and AdministratorRoleDescription share a prefix but match
            // only their own full spelling. Renaming either property needs the literal here
            // changed to the same spelling.
            AdministratorRolePremises = new global::System.ComponentModel.PropertyChangedEventArgs("AdministratorRolePremises");
            AdministratorRoleDescription = new global::System.ComponentModel.PropertyChangedEventArgs("AdministratorRoleDescription");
            PremiseIds = new global::System.ComponentModel.PropertyChangedEventArgs("PremiseIds");
            NameHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("NameHelperText");
            // UserRights and SelectedUserRights are distinct. Replacing the list of available
            // rights does not refresh bindings to the selection unless SelectedUserRights is
            // raised too.
            UserRights = new global::System.ComponentModel.PropertyChangedEventArgs("UserRights");
            SelectedUserRights = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedUserRights");
            // TimeStamp here and TimeStampText further down are separate. If the text is formatted
            // from the value, both need raising when the value changes.
            TimeStamp = new global::System.ComponentModel.PropertyChangedEventArgs("TimeStamp");
            DeviceName = new global::System.ComponentModel.PropertyChangedEventArgs("DeviceName");
            EventType = new global::System.ComponentModel.PropertyChangedEventArgs("EventType");
            Properties = new global::System.ComponentModel.PropertyChangedEventArgs("Properties");
            NameTags = new global::System.ComponentModel.PropertyChangedEventArgs("NameTags");
            UserName = new global::System.ComponentModel.PropertyChangedEventArgs("UserName");
            Event = new global::System.ComponentModel.PropertyChangedEventArgs("Event");
            // ErrorCode, Note, KeyType and Label are plain entries. The short names give no hint
            // of their owner, so the sender is the only way to tell which object's ErrorCode
            // changed.
            ErrorCode = new global::System.ComponentModel.PropertyChangedEventArgs("ErrorCode");
            Note = new global::System.ComponentModel.PropertyChangedEventArgs("Note");
            KeyType = new global::System.ComponentModel.PropertyChangedEventArgs("KeyType");
            Label = new global::System.ComponentModel.PropertyChangedEventArgs("Label");
            ProductCode = new global::System.ComponentModel.PropertyChangedEventArgs("ProductCode");
            SerialNumber = new global::System.ComponentModel.PropertyChangedEventArgs("SerialNumber");
            // PremisesName and PremiseName, which appears further down, differ by one letter and
            // are separate entries. Raising one never refreshes a binding to the other.
            PremisesName = new global::System.ComponentModel.PropertyChangedEventArgs("PremisesName");
            DeviceEventIdentifier = new global::System.ComponentModel.PropertyChangedEventArgs("DeviceEventIdentifier");
            KeyEventIdentifier = new global::System.ComponentModel.PropertyChangedEventArgs("KeyEventIdentifier");
            // RelayNumber and IsRelayLogEntry are separate. If the flag depends on the number
            // being present, both need raising whenever the number changes.
            RelayNumber = new global::System.ComponentModel.PropertyChangedEventArgs("RelayNumber");
            IsRelayLogEntry = new global::System.ComponentModel.PropertyChangedEventArgs("IsRelayLogEntry");
            IsLtsWarningIconVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsLtsWarningIconVisible");
            // DeviceItemViewModels and SelectedAuditTrailDeviceItemViewModel are independent.
            // Replacing the item list with a new one that no longer contains the selected item
            // does not refresh the selection binding unless SelectedAuditTrailDeviceItemViewModel
            // is raised as well.
            DeviceItemViewModels = new global::System.ComponentModel.PropertyChangedEventArgs("DeviceItemViewModels");
            SelectedAuditTrailDeviceItemViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedAuditTrailDeviceItemViewModel");
            // AuditTrailLogItems and AuditTrailLogItemsView are two names. If the view wraps the
            // items, replacing the items with a new collection leaves bindings on the old view
            // unless the view's property is reassigned and raised too.
            AuditTrailLogItems = new global::System.ComponentModel.PropertyChangedEventArgs("AuditTrailLogItems");
            AuditTrailLogItemsView = new global::System.ComponentModel.PropertyChangedEventArgs("AuditTrailLogItemsView");
            // The visibility flags from IsNoResultsTestVisible to IsScrollBarVisible are separate
            // entries. Going from an empty result to 50 rows typically changes more than one of
            // them, and each changed flag needs its own raise.
            IsNoResultsTestVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsNoResultsTestVisible");
            IsInitialTextVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsInitialTextVisible");
            IsHelpTextVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsHelpTextVisible");
            AreThereModeResults = new global::System.ComponentModel.PropertyChangedEventArgs("AreThereModeResults");
            IsLoadMoreDataButtonClicked = new global::System.ComponentModel.PropertyChangedEventArgs("IsLoadMoreDataButtonClicked");
            IsScrollBarVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsScrollBarVisible");
            // LoadMoreButtonMargin names a layout value. Margins are raised like any other
            // property; the binding re-reads the whole margin value, not individual sides.
            LoadMoreButtonMargin = new global::System.ComponentModel.PropertyChangedEventArgs("LoadMoreButtonMargin");
            // FromDate and ToDate are separate names. A change that moves both ends of a range,
            // such as shifting a 7-day window forward, needs two raises, and a listener that
            // checks from against to may see the first event while the second property still holds
            // its old value.
            FromDate = new global::System.ComponentModel.PropertyChangedEventArgs("FromDate");
            ToDate = new global::System.ComponentModel.PropertyChangedEventArgs("ToDate");
            // DeviceSelectorViewModel refers to a nested object. Swapping it for a new instance
            // and raising this name makes bindings with a path through it, such as
            // DeviceSelectorViewModel.Items, re-resolve against the new instance.
            DeviceSelectorViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("DeviceSelectorViewModel");
            ShowRlTagLegend = new global::System.ComponentModel.PropertyChangedEventArgs("ShowRlTagLegend");
            // The caption names from AuditTrailsText to OpenPropertiesMenuItemHeader are ordinary
            // entries. Each refreshes only its own bound text, so changing every caption at run
            // time means one raise per name.
            AuditTrailsText = new global::System.ComponentModel.PropertyChangedEventArgs("AuditTrailsText");
            GroupBoxHeaderText = new global::System.ComponentModel.PropertyChangedEventArgs("GroupBoxHeaderText");
            RequiredText = new global::System.ComponentModel.PropertyChangedEventArgs("RequiredText");
            StartDateText = new global::System.ComponentModel.PropertyChangedEventArgs("StartDateText");
            EndDateText = new global::System.ComponentModel.PropertyChangedEventArgs("EndDateText");
            SearchText = new global::System.ComponentModel.PropertyChangedEventArgs("SearchText");
            ClearText = new global::System.ComponentModel.PropertyChangedEventArgs("ClearText");
            AuditTrailNameRelayTagText = new global::System.ComponentModel.PropertyChangedEventArgs("AuditTrailNameRelayTagText");
            RelayLockActivityText = new global::System.ComponentModel.PropertyChangedEventArgs("RelayLockActivityText");
            TimeStampText = new global::System.ComponentModel.PropertyChangedEventArgs("TimeStampText");
            LtsWarningTooltipText = new global::System.ComponentModel.PropertyChangedEventArgs("LtsWarningTooltipText");
            DeviceText = new global::System.ComponentModel.PropertyChangedEventArgs("DeviceText");
            UserText = new global::System.ComponentModel.PropertyChangedEventArgs("UserText");
            EventText = new global::System.ComponentModel.PropertyChangedEventArgs("EventText");
            NoAuditTrailsFoundText = new global::System.ComponentModel.PropertyChangedEventArgs("NoAuditTrailsFoundText");
            AuditTrailsEnterSearchCriteriaText = new global::System.ComponentModel.PropertyChangedEventArgs("AuditTrailsEnterSearchCriteriaText");
            ClearSearchCriteriaLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("ClearSearchCriteriaLinkText");
            OpenPropertiesMenuItemHeader = new global::System.ComponentModel.PropertyChangedEventArgs("OpenPropertiesMenuItemHeader");
            // DialogTitle, FontFamily and Document are separate. FontFamily matches a WPF control
            // property name, but raising it here only refreshes bindings to a FontFamily property
            // on the source.
            DialogTitle = new global::System.ComponentModel.PropertyChangedEventArgs("DialogTitle");
            FontFamily = new global::System.ComponentModel.PropertyChangedEventArgs("FontFamily");
            Document = new global::System.ComponentModel.PropertyChangedEventArgs("Document");
            // SelectedAuditTrailLogItem and the visibility flags after it are independent.
            // Selecting a different item that shows or hides several sections needs a raise for
            // the selection and one for each flag that changed.
            SelectedAuditTrailLogItem = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedAuditTrailLogItem");
            IsKeyParagraphVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyParagraphVisible");
            IsErrorCodeVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsErrorCodeVisible");
            IsLabelVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsLabelVisible");
            IsKeyIdentifierVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyIdentifierVisible");
            IsInputParagraphVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsInputParagraphVisible");
            IsAccessPointIdentifierVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsAccessPointIdentifierVisible");
            IsLtsWarningBannerVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsLtsWarningBannerVisible");
            // CanGoNext and CanGoPrevious are ordinary property names here. Raising them refreshes
            // bindings to those properties but does not make an ICommand re-query CanExecute,
            // which goes through the command's own CanExecuteChanged event.
            CanGoNext = new global::System.ComponentModel.PropertyChangedEventArgs("CanGoNext");
            CanGoPrevious = new global::System.ComponentModel.PropertyChangedEventArgs("CanGoPrevious");
            // InitialSearchDone is a plain flag entry. Bindings on it update only on a raise, so a
            // state that is set once and never cleared needs only one raise after it is set.
            InitialSearchDone = new global::System.ComponentModel.PropertyChangedEventArgs("InitialSearchDone");
            // AvailableItems, AvailableItemsCollectionView and SelectedItems are three entries. If
            // the view is built over the items, a new items collection needs a new view, and both
            // names must be raised for the view's bindings to follow.
            AvailableItems = new global::System.ComponentModel.PropertyChangedEventArgs("AvailableItems");
            AvailableItemsCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("AvailableItemsCollectionView");
            SelectedItems = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedItems");
            // IsProgressBarVisible, IsStatusTextVisible, IsStatusVisible and StatusText are
            // independent. Setting the text to a new message does not change any visibility flag,
            // so a message that should appear needs its flag raised as well.
            IsProgressBarVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsProgressBarVisible");
            IsStatusTextVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsStatusTextVisible");
            IsStatusVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsStatusVisible");
            StatusText = new global::System.ComponentModel.PropertyChangedEventArgs("StatusText");
            // PreviousSearchText is separate from SearchText above. Storing the old text before
            // replacing the current one keeps the two raises in a sensible order for listeners.
            PreviousSearchText = new global::System.ComponentModel.PropertyChangedEventArgs("PreviousSearchText");
            // SvgPath here and SvgIconPath further down are distinct strings with different
            // lengths. Each matches only its own property.
            SvgPath = new global::System.ComponentModel.PropertyChangedEventArgs("SvgPath");
            // IsAtLeastOneLockRequired and IsLockGroupSelectorAvailable are flags the source
            // exposes. The event tells listeners to re-read them; it performs no check of its own.
            IsAtLeastOneLockRequired = new global::System.ComponentModel.PropertyChangedEventArgs("IsAtLeastOneLockRequired");
            IsLockGroupSelectorAvailable = new global::System.ComponentModel.PropertyChangedEventArgs("IsLockGroupSelectorAvailable");
            SelectedLockListViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedLockListViewModel");
            // ListItemsCountText, ListHeader, ShowListItemsCountText and EmptyListText are four
            // entries. If the count text is derived from the number of items, say from 0 to 3
            // items, both the count text and the empty-list state may change and each needs its
            // own raise.
            ListItemsCountText = new global::System.ComponentModel.PropertyChangedEventArgs("ListItemsCountText");
            ListHeader = new global::System.ComponentModel.PropertyChangedEventArgs("ListHeader");
            ShowListItemsCountText = new global::System.ComponentModel.PropertyChangedEventArgs("ShowListItemsCountText");
            EmptyListText = new global::System.ComponentModel.PropertyChangedEventArgs("EmptyListText");
            // Locks and LocksCollectionView follow the same items-and-view pairing as
            // AvailableItems above. A new Locks collection needs the view rebuilt and both names
            // raised.
            Locks = new global::System.ComponentModel.PropertyChangedEventArgs("Locks");
            LocksCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("LocksCollectionView");
            // GroupName and IsGroupNameVisible are independent. If visibility follows from the
            // name being set, both names change together and both must be raised.
            GroupName = new global::System.ComponentModel.PropertyChangedEventArgs("GroupName");
            IsGroupNameVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsGroupNameVisible");
            IsWarningVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsWarningVisible");
            IsPendingProgramming = new global::System.ComponentModel.PropertyChangedEventArgs("IsPendingProgramming");
            // BatchCountText and BatchLastFailText here, and BatchCountTotal and BatchCountCurrent
            // further down, are separate. If the text is computed from the counts, advancing from
            // 3 to 4 of 10 must raise both BatchCountCurrent and BatchCountText, because nothing
            // here links derived names to their sources.
            BatchCountText = new global::System.ComponentModel.PropertyChangedEventArgs("BatchCountText");
            BatchLastFailText = new global::System.ComponentModel.PropertyChangedEventArgs("BatchLastFailText");
            BatchResult = new global::System.ComponentModel.PropertyChangedEventArgs("BatchResult");
            FailedTaskResult = new global::System.ComponentModel.PropertyChangedEventArgs("FailedTaskResult");
            IsTextShown = new global::System.ComponentModel.PropertyChangedEventArgs("IsTextShown");
            Text = new global::System.ComponentModel.PropertyChangedEventArgs("Text");
            // StyledExceptionText and DetailedException are separate. Replacing the exception does
            // not refresh the styled text unless its name is raised too.
            StyledExceptionText = new global::System.ComponentModel.PropertyChangedEventArgs("StyledExceptionText");
            DetailedException = new global::System.ComponentModel.PropertyChangedEventArgs("DetailedException");
            // ExecuteJobsCallback names a property holding a delegate. A raise tells bindings that
            // the reference changed; it does not call the delegate.
            ExecuteJobsCallback = new global::System.ComponentModel.PropertyChangedEventArgs("ExecuteJobsCallback");
            BatchCountTotal = new global::System.ComponentModel.PropertyChangedEventArgs("BatchCountTotal");
            BatchCountCurrent = new global::System.ComponentModel.PropertyChangedEventArgs("BatchCountCurrent");
            // BatchSkippedCount and BatchSkippedText pair a number with its text. A skipped count
            // that goes from 1 to 2 needs both names raised for the text to follow.
            BatchSkippedCount = new global::System.ComponentModel.PropertyChangedEventArgs("BatchSkippedCount");
            BatchSkippedText = new global::System.ComponentModel.PropertyChangedEventArgs("BatchSkippedText");
            // ErrorMessage, Results and IsFinished are separate. A batch that finishes with an
            // error changes all three, so a listener may see them arrive one by one in whatever
            // order the source raises them.
            ErrorMessage = new global::System.ComponentModel.PropertyChangedEventArgs("ErrorMessage");
            Results = new global::System.ComponentModel.PropertyChangedEventArgs("Results");
            IsFinished = new global::System.ComponentModel.PropertyChangedEventArgs("IsFinished");
            // The result flags from IsActionItemVisible to HasPartiallySucceeded are independent
            // strings. A finish that is partly successful flips several flags at once, and each
            // one needs its own raise.
            IsActionItemVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsActionItemVisible");
            IsProgressItemsVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsProgressItemsVisible");
            IsSuccessfullyFinished = new global::System.ComponentModel.PropertyChangedEventArgs("IsSuccessfullyFinished");
            IsFailedFinished = new global::System.ComponentModel.PropertyChangedEventArgs("IsFailedFinished");
            IsPartiallySucceededFinished = new global::System.ComponentModel.PropertyChangedEventArgs("IsPartiallySucceededFinished");
            HasFailed = new global::System.ComponentModel.PropertyChangedEventArgs("HasFailed");
            HasPartiallySucceeded = new global::System.ComponentModel.PropertyChangedEventArgs("HasPartiallySucceeded");
            // ProgressItems and ActionItem refer to objects. Raising either means the property now
            // holds a different object; changes inside the existing object are reported by that
            // object itself if it notifies.
            ProgressItems = new global::System.ComponentModel.PropertyChangedEventArgs("ProgressItems");
            ActionItem = new global::System.ComponentModel.PropertyChangedEventArgs("ActionItem");
            // The icon names IconAfterText, IconBeforeText and their FillBrush partners are four
            // entries. Changing an icon without its brush refreshes only the icon binding, so a
            // brush that should change too needs its own raise.
            IconAfterText = new global::System.ComponentModel.PropertyChangedEventArgs("IconAfterText");
            IconAfterTextFillBrush = new global::System.ComponentModel.PropertyChangedEventArgs("IconAfterTextFillBrush");
            IconBeforeText = new global::System.ComponentModel.PropertyChangedEventArgs("IconBeforeText");
            IconBeforeTextFillBrush = new global::System.ComponentModel.PropertyChangedEventArgs("IconBeforeTextFillBrush");
            // Id, IsExpanded and IsTopLevelHeader are generic names. Id in particular is common
            // enough that a listener on several sources must use the sender to know which one
            // changed.
            Id = new global::System.ComponentModel.PropertyChangedEventArgs("Id");
            IsExpanded = new global::System.ComponentModel.PropertyChangedEventArgs("IsExpanded");
            IsTopLevelHeader = new global::System.ComponentModel.PropertyChangedEventArgs("IsTopLevelHeader");
            // Items is separate from AvailableItems, SelectedItems and the other collections in
            // this list. A listener for Items is refreshed only by this exact string.
            Items = new global::System.ComponentModel.PropertyChangedEventArgs("Items");
            // ShowBulletDecoration, ShowHideButton and ShowTechnicalDetailsButton are display
            // flags with separate strings. Turning them on together takes three raises.
            ShowBulletDecoration = new global::System.ComponentModel.PropertyChangedEventArgs("ShowBulletDecoration");
            ShowHideButton = new global::System.ComponentModel.PropertyChangedEventArgs("ShowHideButton");
            ShowTechnicalDetailsButton = new global::System.ComponentModel.PropertyChangedEventArgs("ShowTechnicalDetailsButton");
            // SummaryItemTemplate names a property holding a template object. A raise makes bound
            // item controls re-read the template and re-create their item visuals.
            SummaryItemTemplate = new global::System.ComponentModel.PropertyChangedEventArgs("SummaryItemTemplate");
            TaskResult = new global::System.ComponentModel.PropertyChangedEventArgs("TaskResult");
            // Title, StyledContent and IsDivider are plain entries. Title matches nothing else in
            // this list except as part of longer names such as PageTitle and DialogTitle, which
            // are separate strings.
            Title = new global::System.ComponentModel.PropertyChangedEventArgs("Title");
            StyledContent = new global::System.ComponentModel.PropertyChangedEventArgs("StyledContent");
            IsDivider = new global::System.ComponentModel.PropertyChangedEventArgs("IsDivider");
            IsInfoNote = new global::System.ComponentModel.PropertyChangedEventArgs("IsInfoNote");
            // PostExpanderStyledContent and PostExpanderErrorTag pair content with a tag. If the
            // tag depends on the content, both need raising together.
            PostExpanderStyledContent = new global::System.ComponentModel.PropertyChangedEventArgs("PostExpanderStyledContent");
            PostExpanderErrorTag = new global::System.ComponentModel.PropertyChangedEventArgs("PostExpanderErrorTag");
            // Visibility matches the WPF property name. As an entry here it names only a property
            // on the source, whatever type that property has.
            Visibility = new global::System.ComponentModel.PropertyChangedEventArgs("Visibility");
            Name = new global::System.ComponentModel.PropertyChangedEventArgs("Name");
            Content = new global::System.ComponentModel.PropertyChangedEventArgs("Content");
            // Command names a property that holds a command object. Raising it tells bindings the
            // reference changed, so a button bound to Command attaches to the new instance and
            // re-queries CanExecute on it.
            Command = new global::System.ComponentModel.PropertyChangedEventArgs("Command");
            // UnlockDurationInSeconds and UnlockDurationHelperText pair a value with its helper
            // text. If the helper text reports a range error, for example for a value below the
            // allowed minimum, the value change must raise both.
            UnlockDurationInSeconds = new global::System.ComponentModel.PropertyChangedEventArgs("UnlockDurationInSeconds");
            UnlockDurationHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("UnlockDurationHelperText");
            // TimeZones, SelectedTimeZone, FilterText and FilteredTimeZones are four entries.
            // Typing one character in the filter changes FilterText and, if the filtered list is
            // rebuilt, FilteredTimeZones too, and both must be raised.
            TimeZones = new global::System.ComponentModel.PropertyChangedEventArgs("TimeZones");
            SelectedTimeZone = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedTimeZone");
            FilterText = new global::System.ComponentModel.PropertyChangedEventArgs("FilterText");
            FilteredTimeZones = new global::System.ComponentModel.PropertyChangedEventArgs("FilteredTimeZones");
            // KeyId, ShowNote and BlockKeyText are independent. Showing a note for a different key
            // needs a raise for each name that changed.
            KeyId = new global::System.ComponentModel.PropertyChangedEventArgs("KeyId");
            ShowNote = new global::System.ComponentModel.PropertyChangedEventArgs("ShowNote");
            BlockKeyText = new global::System.ComponentModel.PropertyChangedEventArgs("BlockKeyText");
            // CancelButtonText and ConfirmButtonText are separate captions; a dialog that changes
            // both needs two raises.
            CancelButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("CancelButtonText");
            ConfirmButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("ConfirmButtonText");
            // MessageBeginningPart, MessageEndingPart and Message are three strings. If Message is
            // assembled from the two parts, changing either part must raise Message as well.
            MessageBeginningPart = new global::System.ComponentModel.PropertyChangedEventArgs("MessageBeginningPart");
            MessageEndingPart = new global::System.ComponentModel.PropertyChangedEventArgs("MessageEndingPart");
            Message = new global::System.ComponentModel.PropertyChangedEventArgs("Message");
            // The visibility flags from IsNoteVisible to IsErrorMessageVisible are each their own
            // entry. A dialog that switches from the question to the success state changes at
            // least two of them, and each needs raising.
            IsNoteVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsNoteVisible");
            IsDeleteButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsDeleteButtonVisible");
            IsQuestionIconVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsQuestionIconVisible");
            IsSuccessIconVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsSuccessIconVisible");
            IsLogOutButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsLogOutButtonVisible");
            IsErrorIconVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsErrorIconVisible");
            IsCloseButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsCloseButtonVisible");
            IsErrorMessageVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsErrorMessageVisible");
            // HasError is an ordinary property name. It differs from the HasErrors member of
            // INotifyDataErrorInfo, so raising it refreshes bindings to HasError only.
            HasError = new global::System.ComponentModel.PropertyChangedEventArgs("HasError");
            // ProgrammingKeyConnected here and IsProgrammingKeyConnected a few entries below are
            // separate strings. A listener on one is not refreshed by the other.
            ProgrammingKeyConnected = new global::System.ComponentModel.PropertyChangedEventArgs("ProgrammingKeyConnected");
            // If SecondsUntilRetry counts down one step at a time, going from 30 to 0 means 30
            // raises. The cached object keeps each of those raises free of allocation.
            SecondsUntilRetry = new global::System.ComponentModel.PropertyChangedEventArgs("SecondsUntilRetry");
            ConnectedLockIsCleared = new global::System.ComponentModel.PropertyChangedEventArgs("ConnectedLockIsCleared");
            // IsConnectedKeyFobEmpty and IsConnectedKeyFobInvalid are separate flags. If both can
            // change when a different key fob is connected, each needs its own raise.
            IsConnectedKeyFobEmpty = new global::System.ComponentModel.PropertyChangedEventArgs("IsConnectedKeyFobEmpty");
            IsConnectedKeyFobInvalid = new global::System.ComponentModel.PropertyChangedEventArgs("IsConnectedKeyFobInvalid");
            IsProgrammingKeyConnected = new global::System.ComponentModel.PropertyChangedEventArgs("IsProgrammingKeyConnected");
            // CanRemoveUserResult, UserId, RemoveUserStatus, RemoveUserResult and WasUserRemoved
            // are five entries. An outcome that updates status, result and removal flag together
            // raises three names, and listeners see them one at a time.
            CanRemoveUserResult = new global::System.ComponentModel.PropertyChangedEventArgs("CanRemoveUserResult");
            UserId = new global::System.ComponentModel.PropertyChangedEventArgs("UserId");
            RemoveUserStatus = new global::System.ComponentModel.PropertyChangedEventArgs("RemoveUserStatus");
            RemoveUserResult = new global::System.ComponentModel.PropertyChangedEventArgs("RemoveUserResult");
            WasUserRemoved = new global::System.ComponentModel.PropertyChangedEventArgs("WasUserRemoved");
            // IsErrorVisible here differs from IsErrorMessageVisible and IsErrorIconVisible above;
            // each matches only its full spelling.
            IsErrorVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsErrorVisible");
            StatusMessageCont = new global::System.ComponentModel.PropertyChangedEventArgs("StatusMessageCont");
            IsStatusMessageContVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsStatusMessageContVisible");
            // IsSpinnerVisible and the flags after it are independent. Showing the spinner while
            // hiding the button needs two raises.
            IsSpinnerVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsSpinnerVisible");
            IsRemoveUseButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsRemoveUseButtonVisible");
            IsNoteMessageVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsNoteMessageVisible");
            NoteMessage = new global::System.ComponentModel.PropertyChangedEventArgs("NoteMessage");
            // HasUserActiveUnblockedKeyFob and ActiveBlockedKeyFobsCount are separate. If the flag
            // is derived from counts, a count change from 1 to 0 may flip it, and both names need
            // raising.
            HasUserActiveUnblockedKeyFob = new global::System.ComponentModel.PropertyChangedEventArgs("HasUserActiveUnblockedKeyFob");
            ActiveBlockedKeyFobsCount = new global::System.ComponentModel.PropertyChangedEventArgs("ActiveBlockedKeyFobsCount");
            // StatusMessage and CloseButtonText are ordinary entries. StatusMessage differs from
            // StatusText above; each refreshes only its own bindings.
            StatusMessage = new global::System.ComponentModel.PropertyChangedEventArgs("StatusMessage");
            CloseButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("CloseButtonText");
            // DeviceTimeZoneId, AreDeviceAndUserInDifferentTimeZones and DeviceTimeZoneInfo are
            // three names. If the flag compares the device's zone with the user's, a new
            // DeviceTimeZoneId must also raise the flag and the info text.
            DeviceTimeZoneId = new global::System.ComponentModel.PropertyChangedEventArgs("DeviceTimeZoneId");
            AreDeviceAndUserInDifferentTimeZones = new global::System.ComponentModel.PropertyChangedEventArgs("AreDeviceAndUserInDifferentTimeZones");
            DeviceTimeZoneInfo = new global::System.ComponentModel.PropertyChangedEventArgs("DeviceTimeZoneInfo");
            // ConfirmationQuestion, NetworkModuleId and OnlineDeviceName are separate entries. A
            // dialog that fills all three when it opens needs three raises, unless the values are
            // set before the view binds.
            ConfirmationQuestion = new global::System.ComponentModel.PropertyChangedEventArgs("ConfirmationQuestion");
            NetworkModuleId = new global::System.ComponentModel.PropertyChangedEventArgs("NetworkModuleId");
            OnlineDeviceName = new global::System.ComponentModel.PropertyChangedEventArgs("OnlineDeviceName");
            // IsDeviceRebootTimeControlVisible and the reboot-time names after it are independent.
            // Picking a new date without touching the time raises only SelectedRebootDate;
            // anything computed from both, such as DeviceRebootTimeWithTimeZoneInfo, needs its own
            // raise.
            IsDeviceRebootTimeControlVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsDeviceRebootTimeControlVisible");
            SelectedRebootDate = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedRebootDate");
            SelectedRebootTime = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedRebootTime");
            SelectedTimeComboBoxItem = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedTimeComboBoxItem");
            ExistingRequestedRebootTime = new global::System.ComponentModel.PropertyChangedEventArgs("ExistingRequestedRebootTime");
            // An identifier can contain digits but cannot start with one, which is why
            // Use24HourClock, K5KeyState, Info1 and similar names keep the digit after a leading
            // letter. The literal copies the digits exactly.
            Use24HourClock = new global::System.ComponentModel.PropertyChangedEventArgs("Use24HourClock");
            IsDeviceRebootTimeWithTimeZoneInfoVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsDeviceRebootTimeWithTimeZoneInfoVisible");
            DeviceRebootTimeWithTimeZoneInfo = new global::System.ComponentModel.PropertyChangedEventArgs("DeviceRebootTimeWithTimeZoneInfo");
            // IsDeviceRebootTimeErrorVisible and DeviceRebootTimeErrorText pair a flag with its
            // text. A new error message needs both raised if the flag changes as well.
            IsDeviceRebootTimeErrorVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsDeviceRebootTimeErrorVisible");
            DeviceRebootTimeErrorText = new global::System.ComponentModel.PropertyChangedEventArgs("DeviceRebootTimeErrorText");
            // DateHelperText and TimeHelperText are separate helper captions. Validating a date
            // and a time each refreshes only its own helper.
            DateHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("DateHelperText");
            TimeHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("TimeHelperText");
            MainText = new global::System.ComponentModel.PropertyChangedEventArgs("MainText");
            // NewSoftwareVersion and IsNewSoftwareVersionAvailable are separate. If availability
            // follows from the version being set, both must be raised when it changes.
            NewSoftwareVersion = new global::System.ComponentModel.PropertyChangedEventArgs("NewSoftwareVersion");
            IsNewSoftwareVersionAvailable = new global::System.ComponentModel.PropertyChangedEventArgs("IsNewSoftwareVersionAvailable");
            // DialogIcon, DialogState and DialogButton are three entries. Switching dialog state
            // usually changes icon and button too, and each changed name needs its own raise.
            DialogIcon = new global::System.ComponentModel.PropertyChangedEventArgs("DialogIcon");
            DialogState = new global::System.ComponentModel.PropertyChangedEventArgs("DialogState");
            DialogButton = new global::System.ComponentModel.PropertyChangedEventArgs("DialogButton");
            // IsTryAgainButtonVisible and ErrorText are independent. Showing a new error with a
            // retry option takes both raises.
            IsTryAgainButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsTryAgainButtonVisible");
            ErrorText = new global::System.ComponentModel.PropertyChangedEventArgs("ErrorText");
            // IsResetMfaButtonVisible, Email and ResetUserMfaStatus are separate. Email appears
            // here as a name only; the args never carry the address itself.
            IsResetMfaButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsResetMfaButtonVisible");
            Email = new global::System.ComponentModel.PropertyChangedEventArgs("Email");
            ResetUserMfaStatus = new global::System.ComponentModel.PropertyChangedEventArgs("ResetUserMfaStatus");
            UnblockKeyText = new global::System.ComponentModel.PropertyChangedEventArgs("UnblockKeyText");
            // IsSet and ShowItem are short generic names. A listener on several sources needs the
            // sender to know which IsSet changed.
            IsSet = new global::System.ComponentModel.PropertyChangedEventArgs("IsSet");
            ShowItem = new global::System.ComponentModel.PropertyChangedEventArgs("ShowItem");
            // ParentUserRight names a reference to another object. A raise tells bindings the
            // reference changed, not that the parent's own values changed.
            ParentUserRight = new global::System.ComponentModel.PropertyChangedEventArgs("ParentUserRight");
            // AreDescriptionsExpanded and ExpanderButtonText pair a state with its caption.
            // Expanding the descriptions needs both raised if the caption switches between two
            // texts.
            AreDescriptionsExpanded = new global::System.ComponentModel.PropertyChangedEventArgs("AreDescriptionsExpanded");
            ExpanderButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("ExpanderButtonText");
            // UserRight and the UserRight names after it are four entries that share a prefix. A
            // listener must match the full string; UserRight does not match UserRightName.
            UserRight = new global::System.ComponentModel.PropertyChangedEventArgs("UserRight");
            UserRightName = new global::System.ComponentModel.PropertyChangedEventArgs("UserRightName");
            UserRightDescriptions = new global::System.ComponentModel.PropertyChangedEventArgs("UserRightDescriptions");
            UserRightInfo = new global::System.ComponentModel.PropertyChangedEventArgs("UserRightInfo");
            // SubTitle here and Subtitle further down differ only in the case of one letter. C#
            // treats them as two members, each literal keeps its own spelling, and an ordinal
            // (case-sensitive) comparison of PropertyName treats them as different names.
            SubTitle = new global::System.ComponentModel.PropertyChangedEventArgs("SubTitle");
            // ConnectedLockName, StartWhenProgrammingKeyConnected and CurrentLockSerialNumber are
            // separate. Connecting a different lock that changes name and serial number needs two
            // raises.
            ConnectedLockName = new global::System.ComponentModel.PropertyChangedEventArgs("ConnectedLockName");
            StartWhenProgrammingKeyConnected = new global::System.ComponentModel.PropertyChangedEventArgs("StartWhenProgrammingKeyConnected");
            CurrentLockSerialNumber = new global::System.ComponentModel.PropertyChangedEventArgs("CurrentLockSerialNumber");
            // DialogMainText and DialogSubText are independent captions; changing both takes two
            // raises.
            DialogMainText = new global::System.ComponentModel.PropertyChangedEventArgs("DialogMainText");
            DialogSubText = new global::System.ComponentModel.PropertyChangedEventArgs("DialogSubText");
            // LockIds and ConnectedLockData are separate. LockIds refers to a collection, so a
            // raise means the property holds a new collection object.
            LockIds = new global::System.ComponentModel.PropertyChangedEventArgs("LockIds");
            ConnectedLockData = new global::System.ComponentModel.PropertyChangedEventArgs("ConnectedLockData");
            // DevicesPageHeader and OnlineDevices are independent entries; a header change
            // refreshes nothing bound to the device list.
            DevicesPageHeader = new global::System.ComponentModel.PropertyChangedEventArgs("DevicesPageHeader");
            OnlineDevices = new global::System.ComponentModel.PropertyChangedEventArgs("OnlineDevices");
            // TotalLockCount and FilteredLockCount are separate. Narrowing a list from 120 locks
            // to 15 changes only the filtered count, so only that name needs raising.
            TotalLockCount = new global::System.ComponentModel.PropertyChangedEventArgs("TotalLockCount");
            FilteredLockCount = new global::System.ComponentModel.PropertyChangedEventArgs("FilteredLockCount");
            TotalOnlineDeviceCount = new global::System.ComponentModel.PropertyChangedEventArgs("TotalOnlineDeviceCount");
            // OnlineDevicesGridPage and OnlineDevicesGridPageSize are separate names, as are
            // LocksGridPage and LocksGridPageSize. If changing the page size from 25 to 50 also
            // resets the current page, both names need raising.
            OnlineDevicesGridPage = new global::System.ComponentModel.PropertyChangedEventArgs("OnlineDevicesGridPage");
            OnlineDevicesGridPageSize = new global::System.ComponentModel.PropertyChangedEventArgs("OnlineDevicesGridPageSize");
            LocksGridPage = new global::System.ComponentModel.PropertyChangedEventArgs("LocksGridPage");
            LocksGridPageSize = new global::System.ComponentModel.PropertyChangedEventArgs("LocksGridPageSize");
            // CurrentLockingDeviceView, IsLockGridVisible and IsOnlineDevicesVisible are three
            // entries. Switching from one view to the other changes the current view and both
            // flags, which takes three raises.
            CurrentLockingDeviceView = new global::System.ComponentModel.PropertyChangedEventArgs("CurrentLockingDeviceView");
            IsLockGridVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsLockGridVisible");
            IsOnlineDevicesVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsOnlineDevicesVisible");
            // LockingDeviceViews, OnlineDevicesGridItems and LockTasks are collection names. A
            // raise means each property refers to a new collection; item changes inside an
            // existing one travel through that collection's own events if it has any.
            LockingDeviceViews = new global::System.ComponentModel.PropertyChangedEventArgs("LockingDeviceViews");
            OnlineDevicesGridItems = new global::System.ComponentModel.PropertyChangedEventArgs("OnlineDevicesGridItems");
            LockTasks = new global::System.ComponentModel.PropertyChangedEventArgs("LockTasks");
            // LocksContextMenu and LocksContextMenuItems are separate. A new item list does not
            // refresh the menu binding unless the menu's own property changes and is raised too.
            LocksContextMenu = new global::System.ComponentModel.PropertyChangedEventArgs("LocksContextMenu");
            LocksContextMenuItems = new global::System.ComponentModel.PropertyChangedEventArgs("LocksContextMenuItems");
            // SelectedLockIds and SelectedOnlineDeviceIds hold selections for two grids. Each name
            // refreshes only bindings on its own grid.
            SelectedLockIds = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedLockIds");
            // The menu-item names from RequestAuditTrailsMenuItem to
            // RequestDiagnosticsLogsMenuItem each refer to an object. A raise tells bindings the
            // property holds a different menu item object; changes to an existing item are
            // reported by that item.
            RequestAuditTrailsMenuItem = new global::System.ComponentModel.PropertyChangedEventArgs("RequestAuditTrailsMenuItem");
            OnlineDevicesContextMenu = new global::System.ComponentModel.PropertyChangedEventArgs("OnlineDevicesContextMenu");
            OnlineDevicesContextMenuItems = new global::System.ComponentModel.PropertyChangedEventArgs("OnlineDevicesContextMenuItems");
            SelectedOnlineDeviceIds = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedOnlineDeviceIds");
            PropertiesMenuItem = new global::System.ComponentModel.PropertyChangedEventArgs("PropertiesMenuItem");
            RequestConnectionTestMenuItem = new global::System.ComponentModel.PropertyChangedEventArgs("RequestConnectionTestMenuItem");
            RequestDeviceSetupRefreshMenuItem = new global::System.ComponentModel.PropertyChangedEventArgs("RequestDeviceSetupRefreshMenuItem");
            MarkForClearingMenuItem = new global::System.ComponentModel.PropertyChangedEventArgs("MarkForClearingMenuItem");
            RequestMainMenuItem = new global::System.ComponentModel.PropertyChangedEventArgs("RequestMainMenuItem");
            RequestAuditTrailsForOnlineDeviceMenuItem = new global::System.ComponentModel.PropertyChangedEventArgs("RequestAuditTrailsForOnlineDeviceMenuItem");
            RequestRebootMenuItem = new global::System.ComponentModel.PropertyChangedEventArgs("RequestRebootMenuItem");
            RequestSoftwareUpdateMenuItem = new global::System.ComponentModel.PropertyChangedEventArgs("RequestSoftwareUpdateMenuItem");
            RequestDiagnosticsLogsMenuItem = new global::System.ComponentModel.PropertyChangedEventArgs("RequestDiagnosticsLogsMenuItem");
            // IsPremisesFilterVisible and HasUserManagePremisesRight are independent. If the
            // filter's visibility follows from the right, both change together and both must be
            // raised.
            IsPremisesFilterVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsPremisesFilterVisible");
            HasUserManagePremisesRight = new global::System.ComponentModel.PropertyChangedEventArgs("HasUserManagePremisesRight");
            // OverflowButtonBarItems is a collection name, separate from
            // OverflowButtonBarIsEnabled above.
            OverflowButtonBarItems = new global::System.ComponentModel.PropertyChangedEventArgs("OverflowButtonBarItems");
            // The tab and filter captions from LocksTabButtonText to ManageLockGroupsButtonText
            // are separate entries. FilterPremisesButtonText and PremisesFilterButtonText hold the
            // same words in a different order and are two distinct strings.
            LocksTabButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("LocksTabButtonText");
            OnlineDevicesTabButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("OnlineDevicesTabButtonText");
            FilterPremisesButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("FilterPremisesButtonText");
            PremisesFilterButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("PremisesFilterButtonText");
            LockGroupsHeader = new global::System.ComponentModel.PropertyChangedEventArgs("LockGroupsHeader");
            ManageLockGroupsButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("ManageLockGroupsButtonText");
            // SelectedTabIndex differs from SelectedTabPageIndex above and from CurrentTabIndex
            // further down. Each raise refreshes only bindings on its own exact name.
            SelectedTabIndex = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedTabIndex");
            // LockListSelectorControlViewModel here and LockListSelectorViewModel further down are
            // distinct strings. A binding path through one does not follow a raise of the other.
            LockListSelectorControlViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("LockListSelectorControlViewModel");
            // The tab headers and helper texts from LocksTabHeader to LockGroupDescription are
            // separate. ItemsSelectedText, for example, changes whenever the selection count
            // changes, say from 2 to 3, and needs its own raise each time.
            LocksTabHeader = new global::System.ComponentModel.PropertyChangedEventArgs("LocksTabHeader");
            BasicInformationTabHeader = new global::System.ComponentModel.PropertyChangedEventArgs("BasicInformationTabHeader");
            ClearLockSelectionText = new global::System.ComponentModel.PropertyChangedEventArgs("ClearLockSelectionText");
            DescriptionHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("DescriptionHelperText");
            ItemsSelectedText = new global::System.ComponentModel.PropertyChangedEventArgs("ItemsSelectedText");
            LockGroupDescription = new global::System.ComponentModel.PropertyChangedEventArgs("LockGroupDescription");
            // ShowLocksTabAlertImage and ShowBasicInformationTabAlertImage are per-tab flags. A
            // validation change on one tab raises only that tab's flag.
            ShowLocksTabAlertImage = new global::System.ComponentModel.PropertyChangedEventArgs("ShowLocksTabAlertImage");
            ShowBasicInformationTabAlertImage = new global::System.ComponentModel.PropertyChangedEventArgs("ShowBasicInformationTabAlertImage");
            // A member named Type inside this class hides System.Type for simple-name lookup here.
            // That is one reason the statements reach the args type through the global::System
            // path and not through a bare name.
            Type = new global::System.ComponentModel.PropertyChangedEventArgs("Type");
            // SnackbarController names a property holding an object. A raise tells bindings to
            // re-read the reference; it sends no message to the controller itself.
            SnackbarController = new global::System.ComponentModel.PropertyChangedEventArgs("SnackbarController");
            // DoneText, PageDescription and ShowWarningDoneText are independent captions and
            // flags; each changed one needs its own raise.
            DoneText = new global::System.ComponentModel.PropertyChangedEventArgs("DoneText");
            PageDescription = new global::System.ComponentModel.PropertyChangedEventArgs("PageDescription");
            ShowWarningDoneText = new global::System.ComponentModel.PropertyChangedEventArgs("ShowWarningDoneText");
            // IsPremisesFilterEnabled, AllPremisesInFilterList and
            // SelectablePremisesInFilterCollectionView are three entries. If the selectable view
            // is built from the full list, a new list means a new view and two raises.
            IsPremisesFilterEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsPremisesFilterEnabled");
            AllPremisesInFilterList = new global::System.ComponentModel.PropertyChangedEventArgs("AllPremisesInFilterList");
            SelectablePremisesInFilterCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("SelectablePremisesInFilterCollectionView");
            // InformationBannerText and IsInformationBannerVisible pair text with a flag. Showing
            // a new banner message needs both raised.
            InformationBannerText = new global::System.ComponentModel.PropertyChangedEventArgs("InformationBannerText");
            IsInformationBannerVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsInformationBannerVisible");
            // ReadOnlyAccessPointCount and DeviceCount are separate numbers. Bindings on a count
            // update only when its own name is raised.
            ReadOnlyAccessPointCount = new global::System.ComponentModel.PropertyChangedEventArgs("ReadOnlyAccessPointCount");
            DeviceCount = new global::System.ComponentModel.PropertyChangedEventArgs("DeviceCount");
            // SelectableNetworkModules, CurrentPremise and the blocklist names after them are
            // independent. Changing CurrentPremise does not refresh the module list unless its
            // name is raised too.
            SelectableNetworkModules = new global::System.ComponentModel.PropertyChangedEventArgs("SelectableNetworkModules");
            CurrentPremise = new global::System.ComponentModel.PropertyChangedEventArgs("CurrentPremise");
            SelectedBlocklistGroup = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedBlocklistGroup");
            BlocklistGroupHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("BlocklistGroupHelperText");
            // AllBlocklistsGroups and AllBlocklistsGroupsCollectionView follow the same
            // items-and-view pairing as other collections here; a new list needs both names
            // raised.
            AllBlocklistsGroups = new global::System.ComponentModel.PropertyChangedEventArgs("AllBlocklistsGroups");
            AllBlocklistsGroupsCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("AllBlocklistsGroupsCollectionView");
            // IsBlockListGroupSelectionVisible here and IsBlocklistGroupSelectionVisible further
            // down differ only in the case of the L in list. They are two members with two
            // literals, and a case-sensitive comparison treats them as different names.
            IsBlockListGroupSelectionVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsBlockListGroupSelectionVisible");
            SelectedBlockListGroupName = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedBlockListGroupName");
            // PremisesCollectionView, SelectedPremise and SelectedPremisesHelperText are separate.
            // Selecting a premise that makes the helper text change needs both names raised.
            PremisesCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("PremisesCollectionView");
            SelectedPremise = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedPremise");
            SelectedPremisesHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedPremisesHelperText");
            // PlannedStateNeeded and CylinderExtension are plain entries; each refreshes only its
            // own bindings.
            PlannedStateNeeded = new global::System.ComponentModel.PropertyChangedEventArgs("PlannedStateNeeded");
            CylinderExtension = new global::System.ComponentModel.PropertyChangedEventArgs("CylinderExtension");
            // LockAdditionalFieldsButtonText and ShowLockAdditionalFields pair a caption with a
            // flag. Toggling the flag needs the caption raised too if its text switches between
            // two values.
            LockAdditionalFieldsButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("LockAdditionalFieldsButtonText");
            ShowLockAdditionalFields = new global::System.ComponentModel.PropertyChangedEventArgs("ShowLockAdditionalFields");
            // OpenableWithPrivateCode, RemoteOpenable, SaveAuditTrailsAutomatically and
            // CollectsAuditTrails are independent flags. Setting several at once takes one raise
            // for each.
            OpenableWithPrivateCode = new global::System.ComponentModel.PropertyChangedEventArgs("OpenableWithPrivateCode");
            RemoteOpenable = new global::System.ComponentModel.PropertyChangedEventArgs("RemoteOpenable");
            SaveAuditTrailsAutomatically = new global::System.ComponentModel.PropertyChangedEventArgs("SaveAuditTrailsAutomatically");
            CollectsAuditTrails = new global::System.ComponentModel.PropertyChangedEventArgs("CollectsAuditTrails");
            // AvailableTimeZones, SelectedTimeZoneComboBoxItem and TimeZoneHelperText are
            // separate. If the selection must belong to the available list, a new list also needs
            // the selection raised.
            AvailableTimeZones = new global::System.ComponentModel.PropertyChangedEventArgs("AvailableTimeZones");
            SelectedTimeZoneComboBoxItem = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedTimeZoneComboBoxItem");
            TimeZoneHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("TimeZoneHelperText");
            // HasProgrammingStarted, CanChangeProductCode and CanChangeType are separate flags. If
            // the two Can flags follow from programming having started, all three names need
            // raising when that happens.
            HasProgrammingStarted = new global::System.ComponentModel.PropertyChangedEventArgs("HasProgrammingStarted");
            CanChangeProductCode = new global::System.ComponentModel.PropertyChangedEventArgs("CanChangeProductCode");
            CanChangeType = new global::System.ComponentModel.PropertyChangedEventArgs("CanChangeType");
            // IsPremisesDropDownOpen and DeviceStatusText are independent entries.
            IsPremisesDropDownOpen = new global::System.ComponentModel.PropertyChangedEventArgs("IsPremisesDropDownOpen");
            DeviceStatusText = new global::System.ComponentModel.PropertyChangedEventArgs("DeviceStatusText");
            // AvailableDevicePages and SelectedDevicePageViewModel are separate. If the selected
            // page must be one of the available ones, replacing the list needs the selection
            // raised as well.
            AvailableDevicePages = new global::System.ComponentModel.PropertyChangedEventArgs("AvailableDevicePages");
            SelectedDevicePageViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedDevicePageViewModel");
            // SelectedProductCode, ProductCodeHelperText and ProductCodeHintText are three
            // entries. A product code that fails validation changes the helper text, which needs
            // its own raise.
            SelectedProductCode = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedProductCode");
            ProductCodeHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("ProductCodeHelperText");
            ProductCodeHintText = new global::System.ComponentModel.PropertyChangedEventArgs("ProductCodeHintText");
            // LockTypeLabel, ApproachDirection and AttachedToPremisesLabel are plain entries.
            // Label-like names refresh only their own text bindings.
            LockTypeLabel = new global::System.ComponentModel.PropertyChangedEventArgs("LockTypeLabel");
            ApproachDirection = new global::System.ComponentModel.PropertyChangedEventArgs("ApproachDirection");
            AttachedToPremisesLabel = new global::System.ComponentModel.PropertyChangedEventArgs("AttachedToPremisesLabel");
            // IsAutosuggestionBoxOpen and IsPageDeletable are independent flags.
            IsAutosuggestionBoxOpen = new global::System.ComponentModel.PropertyChangedEventArgs("IsAutosuggestionBoxOpen");
            IsPageDeletable = new global::System.ComponentModel.PropertyChangedEventArgs("IsPageDeletable");
            // SelectableProductCodes, SelectableProductCodesCollectionView and AllProductCodes are
            // three names. If the selectable list is filtered from the full one, a new full list
            // needs the selectable list and its view raised too.
            SelectableProductCodes = new global::System.ComponentModel.PropertyChangedEventArgs("SelectableProductCodes");
            SelectableProductCodesCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("SelectableProductCodesCollectionView");
            LockStatusText = new global::System.ComponentModel.PropertyChangedEventArgs("LockStatusText");
            AllProductCodes = new global::System.ComponentModel.PropertyChangedEventArgs("AllProductCodes");
            // DisplayDeviceState and DefaultName are independent entries.
            DisplayDeviceState = new global::System.ComponentModel.PropertyChangedEventArgs("DisplayDeviceState");
            DefaultName = new global::System.ComponentModel.PropertyChangedEventArgs("DefaultName");
            // IsDoNotUseDhcpSelected here and IsDhcpUsed further down are separate names. If one
            // is computed from the other, both must be raised when either changes.
            IsDoNotUseDhcpSelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsDoNotUseDhcpSelected");
            IsDoNotObtainDnsServerAddressAutomaticallySelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsDoNotObtainDnsServerAddressAutomaticallySelected");
            // AreIpFieldVisible and AreDnsServerFieldsVisible are separate visibility flags.
            // Selecting a static address shows one group without changing the other's flag.
            AreIpFieldVisible = new global::System.ComponentModel.PropertyChangedEventArgs("AreIpFieldVisible");
            AreDnsServerFieldsVisible = new global::System.ComponentModel.PropertyChangedEventArgs("AreDnsServerFieldsVisible");
            // The four server-verification flags from
            // IsPublicKeyPinningAndDomainNameVerificationSelected to
            // IsNoServerVerificationSelected are separate. Switching from one option to another
            // changes two values, the old one to false and the new one to true, and both names
            // need raising.
            IsPublicKeyPinningAndDomainNameVerificationSelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsPublicKeyPinningAndDomainNameVerificationSelected");
            IsPublicKeyPinningSelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsPublicKeyPinningSelected");
            IsDomainNameVerificationSelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsDomainNameVerificationSelected");
            IsNoServerVerificationSelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsNoServerVerificationSelected");
            // Each address name has a matching ...HelperText name, for example StaticIpAddress
            // with StaticIpAddressHelperText and NetworkMask with NetworkMaskHelperText. A
            // validation message tied to a field refreshes only when its HelperText name is
            // raised, so validating a changed address means raising two names.
            StaticIpAddress = new global::System.ComponentModel.PropertyChangedEventArgs("StaticIpAddress");
            DefaultGateway = new global::System.ComponentModel.PropertyChangedEventArgs("DefaultGateway");
            NetworkMask = new global::System.ComponentModel.PropertyChangedEventArgs("NetworkMask");
            PreferredDnsServer = new global::System.ComponentModel.PropertyChangedEventArgs("PreferredDnsServer");
            SecondaryDnsServer = new global::System.ComponentModel.PropertyChangedEventArgs("SecondaryDnsServer");
            // ServerPublicKey is a plain name entry. The args object carries only the name, not
            // the key value.
            ServerPublicKey = new global::System.ComponentModel.PropertyChangedEventArgs("ServerPublicKey");
            StaticIpAddressHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("StaticIpAddressHelperText");
            NetworkMaskHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("NetworkMaskHelperText");
            DefaultGatewayHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("DefaultGatewayHelperText");
            PreferredDnsServerHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("PreferredDnsServerHelperText");
            // SoftwareUpdateTime and SerialNumberHelperText are independent entries.
            SoftwareUpdateTime = new global::System.ComponentModel.PropertyChangedEventArgs("SoftwareUpdateTime");
            SerialNumberHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("SerialNumberHelperText");
            // RelayLockViewModels, AvailableNetworkModules and LinkedNetworkModule are separate.
            // If the linked module must be one of the available ones, a new list needs
            // LinkedNetworkModule raised too.
            RelayLockViewModels = new global::System.ComponentModel.PropertyChangedEventArgs("RelayLockViewModels");
            AvailableNetworkModules = new global::System.ComponentModel.PropertyChangedEventArgs("AvailableNetworkModules");
            LinkedNetworkModule = new global::System.ComponentModel.PropertyChangedEventArgs("LinkedNetworkModule");
            // The linked-module flags and texts from IsSoftwareUpdateTimeVisible to
            // IsLinkedNetworkModuleReadOnlyFieldVisible are independent. Linking a different
            // module can change its time zone, its helper text and several visibility flags, and
            // each changed one needs its own raise.
            IsSoftwareUpdateTimeVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsSoftwareUpdateTimeVisible");
            IsLinkedNetworkModuleVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsLinkedNetworkModuleVisible");
            LinkedNetworkModuleTimeZone = new global::System.ComponentModel.PropertyChangedEventArgs("LinkedNetworkModuleTimeZone");
            IsLinkedNetworkModuleTimeZoneVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsLinkedNetworkModuleTimeZoneVisible");
            LinkedNetworkModuleHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("LinkedNetworkModuleHelperText");
            IsPremisesSelectionVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsPremisesSelectionVisible");
            IsReadOnlyTimeZoneVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsReadOnlyTimeZoneVisible");
            IsTimeZoneSelectionVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsTimeZoneSelectionVisible");
            IsLinkedNetworkModuleReadOnlyFieldVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsLinkedNetworkModuleReadOnlyFieldVisible");
            // The remote-unlock names from IsRemoteUnlockSelected to UnlockDurationViewModel are
            // separate. If the option is enabled only while RemoteUnlockLicenseCount is above 0, a
            // count change from 1 to 0 needs IsRemoteUnlockOptionEnabled raised as well.
            IsRemoteUnlockSelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsRemoteUnlockSelected");
            IsRemoteUnlockOptionEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsRemoteUnlockOptionEnabled");
            IsRemoteUnlockSectionVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsRemoteUnlockSectionVisible");
            RemoteUnlockLicenseCount = new global::System.ComponentModel.PropertyChangedEventArgs("RemoteUnlockLicenseCount");
            RemotelyOpenCheckBoxText = new global::System.ComponentModel.PropertyChangedEventArgs("RemotelyOpenCheckBoxText");
            CanBeOpenedRemotely = new global::System.ComponentModel.PropertyChangedEventArgs("CanBeOpenedRemotely");
            UnlockDurationViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("UnlockDurationViewModel");
            // PlacementCode and PlacementCodeHelperText pair a value with its helper; validating
            // the code refreshes the helper only when its name is raised.
            PlacementCode = new global::System.ComponentModel.PropertyChangedEventArgs("PlacementCode");
            PlacementCodeHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("PlacementCodeHelperText");
            // IsOnlineAuthenticationRequired, TimeZoneId and PremisesFilterName are independent
            // entries. TimeZoneId differs from DeviceTimeZoneId and SelectedTimeZoneId elsewhere
            // in this list.
            IsOnlineAuthenticationRequired = new global::System.ComponentModel.PropertyChangedEventArgs("IsOnlineAuthenticationRequired");
            TimeZoneId = new global::System.ComponentModel.PropertyChangedEventArgs("TimeZoneId");
            PremisesFilterName = new global::System.ComponentModel.PropertyChangedEventArgs("PremisesFilterName");
            // SelectedDevices and the removed-device names after it are separate. Removing devices
            // and showing text about them changes the list, the removed list and the text, which
            // takes three raises.
            SelectedDevices = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedDevices");
            RemovedDevicesWithMissingInfoText = new global::System.ComponentModel.PropertyChangedEventArgs("RemovedDevicesWithMissingInfoText");
            DevicesWithMissingInfo = new global::System.ComponentModel.PropertyChangedEventArgs("DevicesWithMissingInfo");
            RemovedDevicesWithMissingInfo = new global::System.ComponentModel.PropertyChangedEventArgs("RemovedDevicesWithMissingInfo");
            // DeviceRemovalHandler and UndoRemovalHandler name properties that hold handlers. A
            // raise tells bindings the reference changed; it does not run either handler.
            DeviceRemovalHandler = new global::System.ComponentModel.PropertyChangedEventArgs("DeviceRemovalHandler");
            UndoRemovalHandler = new global::System.ComponentModel.PropertyChangedEventArgs("UndoRemovalHandler");
            // BlocklistId and BlocklistName are independent; a group renamed without a new id
            // raises only the name.
            BlocklistId = new global::System.ComponentModel.PropertyChangedEventArgs("BlocklistId");
            BlocklistName = new global::System.ComponentModel.PropertyChangedEventArgs("BlocklistName");
            // IsHybrid and IsMaximus are separate flags named as they stand. A device can have
            // both reported, one at a time, in whatever order the source raises them.
            IsHybrid = new global::System.ComponentModel.PropertyChangedEventArgs("IsHybrid");
            IsMaximus = new global::System.ComponentModel.PropertyChangedEventArgs("IsMaximus");
            // LockType, NewestVersionId and HasBeenProgrammed are independent entries.
            LockType = new global::System.ComponentModel.PropertyChangedEventArgs("LockType");
            NewestVersionId = new global::System.ComponentModel.PropertyChangedEventArgs("NewestVersionId");
            HasBeenProgrammed = new global::System.ComponentModel.PropertyChangedEventArgs("HasBeenProgrammed");
            // Placement, PremiseName and DeviceStatus are separate. PremiseName differs from
            // PremisesName earlier in this list.
            Placement = new global::System.ComponentModel.PropertyChangedEventArgs("Placement");
            PremiseName = new global::System.ComponentModel.PropertyChangedEventArgs("PremiseName");
            DeviceStatus = new global::System.ComponentModel.PropertyChangedEventArgs("DeviceStatus");
            // WorkType and Features are plain entries. Features refers to a collection, so a raise
            // means a new collection object.
            WorkType = new global::System.ComponentModel.PropertyChangedEventArgs("WorkType");
            Features = new global::System.ComponentModel.PropertyChangedEventArgs("Features");
            // IsProductCodeUpdated, IsProgrammingKeyDriverMissing and CanProgramLocks are separate
            // flags. If CanProgramLocks depends on the driver being present, a change in the
            // driver flag needs both raised.
            IsProductCodeUpdated = new global::System.ComponentModel.PropertyChangedEventArgs("IsProductCodeUpdated");
            IsProgrammingKeyDriverMissing = new global::System.ComponentModel.PropertyChangedEventArgs("IsProgrammingKeyDriverMissing");
            CanProgramLocks = new global::System.ComponentModel.PropertyChangedEventArgs("CanProgramLocks");
            // BlockingGroupsNotDefined and Cylinders are independent entries.
            BlockingGroupsNotDefined = new global::System.ComponentModel.PropertyChangedEventArgs("BlockingGroupsNotDefined");
            Cylinders = new global::System.ComponentModel.PropertyChangedEventArgs("Cylinders");
            // IsNextEnabledHandler names a property holding a handler, separate from
            // IsNextButtonEnabled above. A raise re-reads the reference; it does not call it.
            IsNextEnabledHandler = new global::System.ComponentModel.PropertyChangedEventArgs("IsNextEnabledHandler");
            // IsSelectAllChecked, NameLabel and PageId are separate. If select-all is derived from
            // every item being checked, checking the last of, say, 8 items needs
            // IsSelectAllChecked raised too.
            IsSelectAllChecked = new global::System.ComponentModel.PropertyChangedEventArgs("IsSelectAllChecked");
            NameLabel = new global::System.ComponentModel.PropertyChangedEventArgs("NameLabel");
            PageId = new global::System.ComponentModel.PropertyChangedEventArgs("PageId");
            // LocksWithoutBlocklistStyledWarning, SelectedLockingDevices and
            // SelectedLockingDevicesCountText are three entries. A selection change from 2 to 3
            // devices needs the list and the count text raised.
            LocksWithoutBlocklistStyledWarning = new global::System.ComponentModel.PropertyChangedEventArgs("LocksWithoutBlocklistStyledWarning");
            SelectedLockingDevices = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedLockingDevices");
            SelectedLockingDevicesCountText = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedLockingDevicesCountText");
            // SelectedAction and ShowDevicesRequiringAdditionalInfo are independent entries.
            SelectedAction = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedAction");
            ShowDevicesRequiringAdditionalInfo = new global::System.ComponentModel.PropertyChangedEventArgs("ShowDevicesRequiringAdditionalInfo");
            // The error flags from InvalidLocksListErrorText to ShowN501ClearingError are separate
            // names. Choosing a different action can switch one error off and another on, which
            // needs two raises.
            InvalidLocksListErrorText = new global::System.ComponentModel.PropertyChangedEventArgs("InvalidLocksListErrorText");
            ShowTransferError = new global::System.ComponentModel.PropertyChangedEventArgs("ShowTransferError");
            ShowOnlyOneCanBeTransferredError = new global::System.ComponentModel.PropertyChangedEventArgs("ShowOnlyOneCanBeTransferredError");
            ShowProgramError = new global::System.ComponentModel.PropertyChangedEventArgs("ShowProgramError");
            ShowOtaError = new global::System.ComponentModel.PropertyChangedEventArgs("ShowOtaError");
            ShowN501ClearingError = new global::System.ComponentModel.PropertyChangedEventArgs("ShowN501ClearingError");
            // The removed-item flags from ShowDraftLocksRemoved to ShowS50LocksRemoved are
            // independent, one per kind of removal. Each refreshes only the section bound to it.
            ShowDraftLocksRemoved = new global::System.ComponentModel.PropertyChangedEventArgs("ShowDraftLocksRemoved");
            ShowN501ClearingDevicesRemoved = new global::System.ComponentModel.PropertyChangedEventArgs("ShowN501ClearingDevicesRemoved");
            ShowUtilizationLocksRemoved = new global::System.ComponentModel.PropertyChangedEventArgs("ShowUtilizationLocksRemoved");
            ShowOnlineLocksRemoved = new global::System.ComponentModel.PropertyChangedEventArgs("ShowOnlineLocksRemoved");
            ShowS50LocksRemoved = new global::System.ComponentModel.PropertyChangedEventArgs("ShowS50LocksRemoved");
            // The list flags from ShowDraftLockList to ShowMultipleUtilizationLockList are
            // separate. Showing a list and hiding its link text change different names, and each
            // needs its own raise.
            ShowDraftLockList = new global::System.ComponentModel.PropertyChangedEventArgs("ShowDraftLockList");
            ShowN501ClearingLockList = new global::System.ComponentModel.PropertyChangedEventArgs("ShowN501ClearingLockList");
            ShowOnlineLockList = new global::System.ComponentModel.PropertyChangedEventArgs("ShowOnlineLockList");
            ShowS50LockList = new global::System.ComponentModel.PropertyChangedEventArgs("ShowS50LockList");
            ShowMultipleUtilizationLockList = new global::System.ComponentModel.PropertyChangedEventArgs("ShowMultipleUtilizationLockList");
            // ShowOtaAction and ShowTransferAction are independent flags; an action switch that
            // hides one and shows the other raises both.
            ShowOtaAction = new global::System.ComponentModel.PropertyChangedEventArgs("ShowOtaAction");
            ShowTransferAction = new global::System.ComponentModel.PropertyChangedEventArgs("ShowTransferAction");
            // AmountOfDraftStateLocks and the LinkToHideOrShow... names are separate. If a link's
            // caption includes the amount, a change from 3 to 2 draft locks needs the amount and
            // the link raised.
            AmountOfDraftStateLocks = new global::System.ComponentModel.PropertyChangedEventArgs("AmountOfDraftStateLocks");
            LinkToHideOrShowDraftLocks = new global::System.ComponentModel.PropertyChangedEventArgs("LinkToHideOrShowDraftLocks");
            LinkToHideOrShowS50Locks = new global::System.ComponentModel.PropertyChangedEventArgs("LinkToHideOrShowS50Locks");
            LinkToHideOrShowOnlineLocks = new global::System.ComponentModel.PropertyChangedEventArgs("LinkToHideOrShowOnlineLocks");
            LinkToHideOrShowUtilizationOnlineLocks = new global::System.ComponentModel.PropertyChangedEventArgs("LinkToHideOrShowUtilizationOnlineLocks");
            LinkToHideOrShowMarkedForClearingN501Devices = new global::System.ComponentModel.PropertyChangedEventArgs("LinkToHideOrShowMarkedForClearingN501Devices");
            // The Removed...Text names are separate from the Removed... lists below. If a text
            // counts its list, removing one more item needs both the list name and the text name
            // raised.
            RemovedDaftLocksText = new global::System.ComponentModel.PropertyChangedEventArgs("RemovedDaftLocksText");
            RemovedN501ClearingDevicesText = new global::System.ComponentModel.PropertyChangedEventArgs("RemovedN501ClearingDevicesText");
            RemovedOnlineLocksText = new global::System.ComponentModel.PropertyChangedEventArgs("RemovedOnlineLocksText");
            RemovedS50LocksText = new global::System.ComponentModel.PropertyChangedEventArgs("RemovedS50LocksText");
            RemovedUtilizationOnlineLocksText = new global::System.ComponentModel.PropertyChangedEventArgs("RemovedUtilizationOnlineLocksText");
            // RemovedDraftLocks, RemovedN501ClearingDevices, RemovedOnlineLocks, RemovedS50Locks
            // and RemovedUtilizationOnlineLocks are five collection names. A raise means a new
            // collection object for that one kind.
            RemovedDraftLocks = new global::System.ComponentModel.PropertyChangedEventArgs("RemovedDraftLocks");
            RemovedN501ClearingDevices = new global::System.ComponentModel.PropertyChangedEventArgs("RemovedN501ClearingDevices");
            RemovedOnlineLocks = new global::System.ComponentModel.PropertyChangedEventArgs("RemovedOnlineLocks");
            RemovedS50Locks = new global::System.ComponentModel.PropertyChangedEventArgs("RemovedS50Locks");
            RemovedUtilizationOnlineLocks = new global::System.ComponentModel.PropertyChangedEventArgs("RemovedUtilizationOnlineLocks");
            // DevicesRequiringAdditionalInfoViewModel refers to a nested object. Replacing it and
            // raising this name makes bindings with a path through it re-resolve.
            DevicesRequiringAdditionalInfoViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("DevicesRequiringAdditionalInfoViewModel");
            // Each ...LastSavedText name pairs with a ...LinkText name, such as
            // AccessPointGroupsLastSavedText with AccessPointGroupsLinkText. Saving a section
            // typically changes its LastSavedText, and only that name needs raising unless the
            // link changes too.
            AccessPointGroupsLastSavedText = new global::System.ComponentModel.PropertyChangedEventArgs("AccessPointGroupsLastSavedText");
            AccessPointGroupsLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("AccessPointGroupsLinkText");
            LocksLastSavedText = new global::System.ComponentModel.PropertyChangedEventArgs("LocksLastSavedText");
            LocksLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("LocksLinkText");
            // OnlineDeviceLinkText and ShowOnlineDeviceLink pair a caption with a flag; showing
            // the link with new text needs both raised.
            OnlineDeviceLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("OnlineDeviceLinkText");
            ShowOnlineDeviceLink = new global::System.ComponentModel.PropertyChangedEventArgs("ShowOnlineDeviceLink");
            // IsPremisesCreated, AreThereAnyPremises and
            // CurrentUserHaveAccessRightsToPrivatePremises are independent. Creating the first
            // premises changes both of the first two and needs both raised.
            IsPremisesCreated = new global::System.ComponentModel.PropertyChangedEventArgs("IsPremisesCreated");
            AreThereAnyPremises = new global::System.ComponentModel.PropertyChangedEventArgs("AreThereAnyPremises");
            CurrentUserHaveAccessRightsToPrivatePremises = new global::System.ComponentModel.PropertyChangedEventArgs("CurrentUserHaveAccessRightsToPrivatePremises");
            // The LastSavedText and LinkText pairs from AssignAdminRolesLastSavedText to
            // UserRolesLinkText follow the same pattern as above. Each pair is two separate
            // strings, and every name that changes needs its own raise.
            AssignAdminRolesLastSavedText = new global::System.ComponentModel.PropertyChangedEventArgs("AssignAdminRolesLastSavedText");
            AssignAdminRolesLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("AssignAdminRolesLinkText");
            AssignUserRolesLastSavedText = new global::System.ComponentModel.PropertyChangedEventArgs("AssignUserRolesLastSavedText");
            AssignUserRolesLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("AssignUserRolesLinkText");
            FloorplansLastSavedText = new global::System.ComponentModel.PropertyChangedEventArgs("FloorplansLastSavedText");
            FloorplansLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("FloorplansLinkText");
            LastSavedCustomerSystemText = new global::System.ComponentModel.PropertyChangedEventArgs("LastSavedCustomerSystemText");
            ManageAdminRolesLastSavedText = new global::System.ComponentModel.PropertyChangedEventArgs("ManageAdminRolesLastSavedText");
            ManageAdminRolesLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("ManageAdminRolesLinkText");
            ManageBlocklistGroupsLastSavedText = new global::System.ComponentModel.PropertyChangedEventArgs("ManageBlocklistGroupsLastSavedText");
            ManageBlocklistGroupsLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("ManageBlocklistGroupsLinkText");
            // ManagePremisesButtonText and CurrentPremisesButton sit among the pairs but are
            // unpaired entries, matched only by their own spelling.
            ManagePremisesButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("ManagePremisesButtonText");
            CurrentPremisesButton = new global::System.ComponentModel.PropertyChangedEventArgs("CurrentPremisesButton");
            ManagePremisesPropertiesLastSavedText = new global::System.ComponentModel.PropertyChangedEventArgs("ManagePremisesPropertiesLastSavedText");
            ManagePremisesPropertiesLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("ManagePremisesPropertiesLinkText");
            ManagePrivatePremisesLastSavedText = new global::System.ComponentModel.PropertyChangedEventArgs("ManagePrivatePremisesLastSavedText");
            ManagePrivatePremisesLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("ManagePrivatePremisesLinkText");
            PremisesLastSavedText = new global::System.ComponentModel.PropertyChangedEventArgs("PremisesLastSavedText");
            PremisesLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("PremisesLinkText");
            ProgrammingKeysLastSavedText = new global::System.ComponentModel.PropertyChangedEventArgs("ProgrammingKeysLastSavedText");
            ProgrammingKeysLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("ProgrammingKeysLinkText");
            UserRolesLastSavedText = new global::System.ComponentModel.PropertyChangedEventArgs("UserRolesLastSavedText");
            UserRolesLinkText = new global::System.ComponentModel.PropertyChangedEventArgs("UserRolesLinkText");
            // DevicesRequiringProgramming and IsDevicesRequiringProgramming are separate. If the
            // flag is true while the list has items, a list going from 1 item to 0 needs both
            // raised.
            DevicesRequiringProgramming = new global::System.ComponentModel.PropertyChangedEventArgs("DevicesRequiringProgramming");
            IsDevicesRequiringProgramming = new global::System.ComponentModel.PropertyChangedEventArgs("IsDevicesRequiringProgramming");
            // HasUserManageRolesRight and HasUserManageProgrammingKeysRight here differ from
            // HasManageRolesRight and HasManageProgrammingKeysRight further down. Each pair is two
            // strings, so raising one leaves bindings on the other unchanged.
            HasUserManageRolesRight = new global::System.ComponentModel.PropertyChangedEventArgs("HasUserManageRolesRight");
            HasUserManageProgrammingKeysRight = new global::System.ComponentModel.PropertyChangedEventArgs("HasUserManageProgrammingKeysRight");
            // IsThereAnyPremisesAndHasUserManagePremisesRight combines two conditions in one name.
            // If it is computed from AreThereAnyPremises and HasUserManagePremisesRight, a change
            // in either needs this name raised too.
            IsThereAnyPremisesAndHasUserManagePremisesRight = new global::System.ComponentModel.PropertyChangedEventArgs("IsThereAnyPremisesAndHasUserManagePremisesRight");
            AreThereAnyPremisesEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("AreThereAnyPremisesEnabled");
            // The captions from HeaderText to SetupReadyText are plain entries. Each refreshes
            // only its own bound text.
            HeaderText = new global::System.ComponentModel.PropertyChangedEventArgs("HeaderText");
            EditCustomerSystemButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("EditCustomerSystemButtonText");
            ManageAdministratorRolesText = new global::System.ComponentModel.PropertyChangedEventArgs("ManageAdministratorRolesText");
            AssignAdminRolesText = new global::System.ComponentModel.PropertyChangedEventArgs("AssignAdminRolesText");
            ManageProgrammingKeysText = new global::System.ComponentModel.PropertyChangedEventArgs("ManageProgrammingKeysText");
            AddFloorPlanButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("AddFloorPlanButtonText");
            ManageDevicesText = new global::System.ComponentModel.PropertyChangedEventArgs("ManageDevicesText");
            ManageLockGroupsText = new global::System.ComponentModel.PropertyChangedEventArgs("ManageLockGroupsText");
            ManageKeyBlockingGroupsText = new global::System.ComponentModel.PropertyChangedEventArgs("ManageKeyBlockingGroupsText");
            ProgramDevicesText = new global::System.ComponentModel.PropertyChangedEventArgs("ProgramDevicesText");
            ManageUserRolesText = new global::System.ComponentModel.PropertyChangedEventArgs("ManageUserRolesText");
            ManagePrivatePremisesText = new global::System.ComponentModel.PropertyChangedEventArgs("ManagePrivatePremisesText");
            AssignUserRolesText = new global::System.ComponentModel.PropertyChangedEventArgs("AssignUserRolesText");
            ManagePremisesPropertiesButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("ManagePremisesPropertiesButtonText");
            SetupReadyButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("SetupReadyButtonText");
            SetupReadyText = new global::System.ComponentModel.PropertyChangedEventArgs("SetupReadyText");
            // CurrentCustomerSystemViewModel, CurrentUser and the customer-system names after it
            // are separate. A new current customer system changes several of them, and each
            // changed name needs its own raise.
            CurrentCustomerSystemViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("CurrentCustomerSystemViewModel");
            CurrentUser = new global::System.ComponentModel.PropertyChangedEventArgs("CurrentUser");
            CustomerSystemAddress = new global::System.ComponentModel.PropertyChangedEventArgs("CustomerSystemAddress");
            CustomerSystemInfo = new global::System.ComponentModel.PropertyChangedEventArgs("CustomerSystemInfo");
            CustomerSystemName = new global::System.ComponentModel.PropertyChangedEventArgs("CustomerSystemName");
            CustomerSystemSetupViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("CustomerSystemSetupViewModel");
            CustomerSystemViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("CustomerSystemViewModel");
            // PrimaryUser and DefaultTimeZone are independent entries.
            PrimaryUser = new global::System.ComponentModel.PropertyChangedEventArgs("PrimaryUser");
            DefaultTimeZone = new global::System.ComponentModel.PropertyChangedEventArgs("DefaultTimeZone");
            // MainUserText, Identifier and ChangeDefaultTimeZoneButtonVisible are separate; each
            // refreshes only its own binding.
            MainUserText = new global::System.ComponentModel.PropertyChangedEventArgs("MainUserText");
            Identifier = new global::System.ComponentModel.PropertyChangedEventArgs("Identifier");
            ChangeDefaultTimeZoneButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("ChangeDefaultTimeZoneButtonVisible");
            // CustomerSystem and MainUsers are independent. MainUsers refers to a collection, so a
            // raise means a new collection object.
            CustomerSystem = new global::System.ComponentModel.PropertyChangedEventArgs("CustomerSystem");
            MainUsers = new global::System.ComponentModel.PropertyChangedEventArgs("MainUsers");
            // IsLoadingIndicatorVisible and IsTipBannerVisible are separate flags. A load that
            // ends and shows a tip raises both.
            IsLoadingIndicatorVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsLoadingIndicatorVisible");
            IsTipBannerVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsTipBannerVisible");
            // The front-page captions from FrontPageNameText to ChangeText are plain entries.
            // ShowInstructionsText and ProgrammingKeyDriversNotInstalledText, like the rest,
            // refresh only their own text.
            FrontPageNameText = new global::System.ComponentModel.PropertyChangedEventArgs("FrontPageNameText");
            LoadingText = new global::System.ComponentModel.PropertyChangedEventArgs("LoadingText");
            WelcomeText = new global::System.ComponentModel.PropertyChangedEventArgs("WelcomeText");
            DismissText = new global::System.ComponentModel.PropertyChangedEventArgs("DismissText");
            TipInformationBannerText = new global::System.ComponentModel.PropertyChangedEventArgs("TipInformationBannerText");
            ShowInstructionsText = new global::System.ComponentModel.PropertyChangedEventArgs("ShowInstructionsText");
            ProgrammingKeyDriversNotInstalledText = new global::System.ComponentModel.PropertyChangedEventArgs("ProgrammingKeyDriversNotInstalledText");
            NameText = new global::System.ComponentModel.PropertyChangedEventArgs("NameText");
            IdentifierText = new global::System.ComponentModel.PropertyChangedEventArgs("IdentifierText");
            ExpiryDateText = new global::System.ComponentModel.PropertyChangedEventArgs("ExpiryDateText");
            TypeText = new global::System.ComponentModel.PropertyChangedEventArgs("TypeText");
            DefaultTimeZoneText = new global::System.ComponentModel.PropertyChangedEventArgs("DefaultTimeZoneText");
            ChangeText = new global::System.ComponentModel.PropertyChangedEventArgs("ChangeText");
            // BlockedKeysGridItems, GridActions and BlockedKeysHeader are separate. Reloading the
            // grid changes the items but not the header, so only the items name needs raising.
            BlockedKeysGridItems = new global::System.ComponentModel.PropertyChangedEventArgs("BlockedKeysGridItems");
            GridActions = new global::System.ComponentModel.PropertyChangedEventArgs("GridActions");
            BlockedKeysHeader = new global::System.ComponentModel.PropertyChangedEventArgs("BlockedKeysHeader");
            // PremiseId, IsAssignEnabled, AssignToText and AssignToWarnings are independent. If
            // assignment is enabled only when a premise is chosen, a new PremiseId needs
            // IsAssignEnabled raised too.
            PremiseId = new global::System.ComponentModel.PropertyChangedEventArgs("PremiseId");
            IsAssignEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsAssignEnabled");
            AssignToText = new global::System.ComponentModel.PropertyChangedEventArgs("AssignToText");
            AssignToWarnings = new global::System.ComponentModel.PropertyChangedEventArgs("AssignToWarnings");
            // Devices and ManageLocksWithoutBlocklistGroupPageViewModel are separate entries.
            Devices = new global::System.ComponentModel.PropertyChangedEventArgs("Devices");
            ManageLocksWithoutBlocklistGroupPageViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("ManageLocksWithoutBlocklistGroupPageViewModel");
            // AssignToBlocklistGroupButtonText, IsRename, ShowClearButton and TryAgainButton are
            // plain entries. TryAgainButton differs from IsTryAgainButtonVisible earlier in this
            // list.
            AssignToBlocklistGroupButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("AssignToBlocklistGroupButtonText");
            IsRename = new global::System.ComponentModel.PropertyChangedEventArgs("IsRename");
            ShowClearButton = new global::System.ComponentModel.PropertyChangedEventArgs("ShowClearButton");
            TryAgainButton = new global::System.ComponentModel.PropertyChangedEventArgs("TryAgainButton");
            // The caption fragments from ProgramKeyConnectText to KeyFobAssignedTo are separate
            // strings. If a sentence is shown as several fragments, changing one fragment
            // refreshes only that part of the sentence.
            ProgramKeyConnectText = new global::System.ComponentModel.PropertyChangedEventArgs("ProgramKeyConnectText");
            YourProgramKeyText = new global::System.ComponentModel.PropertyChangedEventArgs("YourProgramKeyText");
            ToComputerText = new global::System.ComponentModel.PropertyChangedEventArgs("ToComputerText");
            PlaceText = new global::System.ComponentModel.PropertyChangedEventArgs("PlaceText");
            AKeyFobText = new global::System.ComponentModel.PropertyChangedEventArgs("AKeyFobText");
            ToProgramKeyText = new global::System.ComponentModel.PropertyChangedEventArgs("ToProgramKeyText");
            KeyFobText = new global::System.ComponentModel.PropertyChangedEventArgs("KeyFobText");
            Found = new global::System.ComponentModel.PropertyChangedEventArgs("Found");
            FoundAssignedTo = new global::System.ComponentModel.PropertyChangedEventArgs("FoundAssignedTo");
            KeyFobLabel = new global::System.ComponentModel.PropertyChangedEventArgs("KeyFobLabel");
            KeyFobAssignedTo = new global::System.ComponentModel.PropertyChangedEventArgs("KeyFobAssignedTo");
            KeyFob2Text = new global::System.ComponentModel.PropertyChangedEventArgs("KeyFob2Text");
            // ClearedText, UnableToClearText, ExceptionMessage, RemoveKeyText and ConfirmClearText
            // are independent. A clear that fails changes the text and the exception message,
            // which needs two raises.
            ClearedText = new global::System.ComponentModel.PropertyChangedEventArgs("ClearedText");
            UnableToClearText = new global::System.ComponentModel.PropertyChangedEventArgs("UnableToClearText");
            ExceptionMessage = new global::System.ComponentModel.PropertyChangedEventArgs("ExceptionMessage");
            RemoveKeyText = new global::System.ComponentModel.PropertyChangedEventArgs("RemoveKeyText");
            ConfirmClearText = new global::System.ComponentModel.PropertyChangedEventArgs("ConfirmClearText");
            // KeepDraft, UpdateInProgressInfoText and DownloadingUpdateText are separate entries.
            KeepDraft = new global::System.ComponentModel.PropertyChangedEventArgs("KeepDraft");
            UpdateInProgressInfoText = new global::System.ComponentModel.PropertyChangedEventArgs("UpdateInProgressInfoText");
            DownloadingUpdateText = new global::System.ComponentModel.PropertyChangedEventArgs("DownloadingUpdateText");
            // ScreenState, ClearInputs and Regions are independent. A screen switch that also
            // clears inputs raises both names, and listeners receive them in the order the source
            // raises them.
            ScreenState = new global::System.ComponentModel.PropertyChangedEventArgs("ScreenState");
            ClearInputs = new global::System.ComponentModel.PropertyChangedEventArgs("ClearInputs");
            Regions = new global::System.ComponentModel.PropertyChangedEventArgs("Regions");
            // IsSsoLoginInProgress, IsCancelSsoLoginButtonVisible and LoginButtonText are
            // separate. Starting a login that shows the cancel button and changes the caption
            // needs three raises.
            IsSsoLoginInProgress = new global::System.ComponentModel.PropertyChangedEventArgs("IsSsoLoginInProgress");
            IsCancelSsoLoginButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsCancelSsoLoginButtonVisible");
            LoginButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("LoginButtonText");
            // Password here and LoginPassword, SignUpPassword and SelectedPassword further down
            // are separate names. The args object carries only the name and never the value, so
            // raising it puts no password text into the event.
            Password = new global::System.ComponentModel.PropertyChangedEventArgs("Password");
            // CurrentRegion differs from LoginCurrentRegion, ForgotPasswordSelectedRegion and
            // SignUpSelectedRegion further down; each refreshes only its own bindings.
            CurrentRegion = new global::System.ComponentModel.PropertyChangedEventArgs("CurrentRegion");
            // The captions and hints from SendTheCodeAgainButtonText to ContinueText are plain
            // entries. Each refreshes only its own bound text.
            SendTheCodeAgainButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("SendTheCodeAgainButtonText");
            CancelText = new global::System.ComponentModel.PropertyChangedEventArgs("CancelText");
            ConfirmationCodeHintText = new global::System.ComponentModel.PropertyChangedEventArgs("ConfirmationCodeHintText");
            CodeText = new global::System.ComponentModel.PropertyChangedEventArgs("CodeText");
            LoginUserNameTextBoxHintText = new global::System.ComponentModel.PropertyChangedEventArgs("LoginUserNameTextBoxHintText");
            PasswordHintText = new global::System.ComponentModel.PropertyChangedEventArgs("PasswordHintText");
            ComboboxLoginRegionHintText = new global::System.ComponentModel.PropertyChangedEventArgs("ComboboxLoginRegionHintText");
            ContinueText = new global::System.ComponentModel.PropertyChangedEventArgs("ContinueText");
            // CustomerSystemId, DisplayName, Region and Environment are independent. A member
            // named Environment hides System.Environment for simple-name lookup inside this class,
            // so code here should refer to that type through a qualified name.
            CustomerSystemId = new global::System.ComponentModel.PropertyChangedEventArgs("CustomerSystemId");
            DisplayName = new global::System.ComponentModel.PropertyChangedEventArgs("DisplayName");
            Region = new global::System.ComponentModel.PropertyChangedEventArgs("Region");
            Environment = new global::System.ComponentModel.PropertyChangedEventArgs("Environment");
            // The selection flags from IsCustomerSystemSelectionVisible to
            // IsOtherOptionsButtonVisible are separate. Showing the selection list and hiding the
            // other options raises each changed flag.
            IsCustomerSystemSelectionVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsCustomerSystemSelectionVisible");
            IsSelectCustomerSystemButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsSelectCustomerSystemButtonVisible");
            IsDeleteSydeToIdButtonButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsDeleteSydeToIdButtonButtonVisible");
            IsOtherOptionsButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsOtherOptionsButtonVisible");
            // CustomerSystems and the captions after it are independent. Loading a list that turns
            // out empty changes the list and may switch which text is shown, and each needs its
            // own raise.
            CustomerSystems = new global::System.ComponentModel.PropertyChangedEventArgs("CustomerSystems");
            SelectACustomerSystemToLogIntoText = new global::System.ComponentModel.PropertyChangedEventArgs("SelectACustomerSystemToLogIntoText");
            NoCustomerSystemsAvailableText = new global::System.ComponentModel.PropertyChangedEventArgs("NoCustomerSystemsAvailableText");
            SelectButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("SelectButtonText");
            OtherOptionsButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("OtherOptionsButtonText");
            DeleteSydetoIdText = new global::System.ComponentModel.PropertyChangedEventArgs("DeleteSydetoIdText");
            CancelLoginText = new global::System.ComponentModel.PropertyChangedEventArgs("CancelLoginText");
            // SelectedPassword, ConfirmationCode and PasswordRequirementsViewModel are separate.
            // As with Password above, only names travel in the event.
            SelectedPassword = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedPassword");
            ConfirmationCode = new global::System.ComponentModel.PropertyChangedEventArgs("ConfirmationCode");
            PasswordRequirementsViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("PasswordRequirementsViewModel");
            // ConfirmationCodeWasSentToEnterItText, NewPasswordHintText and the forgot-password
            // names after them are plain entries.
            ConfirmationCodeWasSentToEnterItText = new global::System.ComponentModel.PropertyChangedEventArgs("ConfirmationCodeWasSentToEnterItText");
            NewPasswordHintText = new global::System.ComponentModel.PropertyChangedEventArgs("NewPasswordHintText");
            ForgotPasswordSelectedRegion = new global::System.ComponentModel.PropertyChangedEventArgs("ForgotPasswordSelectedRegion");
            ForgotPasswordEmailGuideText = new global::System.ComponentModel.PropertyChangedEventArgs("ForgotPasswordEmailGuideText");
            // LoginCurrentRegion, IsRememberMeEnabled, IsSsoLoginEnabled, LoginPassword and
            // LoginUsername are independent. Switching to single sign-on may change several of
            // them, and each needs its own raise.
            LoginCurrentRegion = new global::System.ComponentModel.PropertyChangedEventArgs("LoginCurrentRegion");
            IsRememberMeEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsRememberMeEnabled");
            IsSsoLoginEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsSsoLoginEnabled");
            LoginPassword = new global::System.ComponentModel.PropertyChangedEventArgs("LoginPassword");
            LoginUsername = new global::System.ComponentModel.PropertyChangedEventArgs("LoginUsername");
            // The login captions from CancelSsoLoginButtonText to SsoLoginToggleButtonText are
            // separate entries; each refreshes only its own text.
            CancelSsoLoginButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("CancelSsoLoginButtonText");
            RememberMeCheckBoxText = new global::System.ComponentModel.PropertyChangedEventArgs("RememberMeCheckBoxText");
            ResetPasswordButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("ResetPasswordButtonText");
            NewUserText = new global::System.ComponentModel.PropertyChangedEventArgs("NewUserText");
            SignupButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("SignupButtonText");
            SsoLoginToggleButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("SsoLoginToggleButtonText");
            // IsSmsChallenge and IsSoftwareTokenChallenge are separate flags. Switching from one
            // challenge kind to the other changes both, and both names need raising.
            IsSmsChallenge = new global::System.ComponentModel.PropertyChangedEventArgs("IsSmsChallenge");
            IsSoftwareTokenChallenge = new global::System.ComponentModel.PropertyChangedEventArgs("IsSoftwareTokenChallenge");
            // SmsChallengePhoneNumber, InfoText, ContinueButtonText, MfaChallenge and
            // SmsChallengeInfoText are independent. A new challenge object usually comes with new
            // texts, and each changed name needs its own raise.
            SmsChallengePhoneNumber = new global::System.ComponentModel.PropertyChangedEventArgs("SmsChallengePhoneNumber");
            InfoText = new global::System.ComponentModel.PropertyChangedEventArgs("InfoText");
            ContinueButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("ContinueButtonText");
            MfaChallenge = new global::System.ComponentModel.PropertyChangedEventArgs("MfaChallenge");
            SmsChallengeInfoText = new global::System.ComponentModel.PropertyChangedEventArgs("SmsChallengeInfoText");
            // MfaCode and CanConfirmMfa are separate. If confirming becomes possible once the code
            // reaches its required length, the keystroke that completes it must raise both names.
            MfaCode = new global::System.ComponentModel.PropertyChangedEventArgs("MfaCode");
            CanConfirmMfa = new global::System.ComponentModel.PropertyChangedEventArgs("CanConfirmMfa");
            // SmsMfaPhoneNumber and SmsMfaPhoneNumberDestination are separate. Entering a number
            // does not refresh the destination text unless its name is raised too.
            SmsMfaPhoneNumber = new global::System.ComponentModel.PropertyChangedEventArgs("SmsMfaPhoneNumber");
            SmsMfaPhoneNumberDestination = new global::System.ComponentModel.PropertyChangedEventArgs("SmsMfaPhoneNumberDestination");
            // IsSoftwareTokenMfaRegistrationVisible and the long caption names after it are plain
            // entries. Their length has no effect; only exact spelling matters.
            IsSoftwareTokenMfaRegistrationVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsSoftwareTokenMfaRegistrationVisible");
            SelectMultiFactorAuthenticationMfaMethodAndEnterRequiredDetailsText = new global::System.ComponentModel.PropertyChangedEventArgs("SelectMultiFactorAuthenticationMfaMethodAndEnterRequiredDetailsText");
            PhoneNumberHintText = new global::System.ComponentModel.PropertyChangedEventArgs("PhoneNumberHintText");
            // QrCodeByteArray is a name like any other. The event does not carry the bytes, so a
            // binding re-reads the array only after a raise, and filling an existing array in
            // place without assigning a new one gives bindings no new reference to pick up.
            QrCodeByteArray = new global::System.ComponentModel.PropertyChangedEventArgs("QrCodeByteArray");
            ScanTheQrWithYourAuthenticationAppAndEnterTheVerificationCodeText = new global::System.ComponentModel.PropertyChangedEventArgs("ScanTheQrWithYourAuthenticationAppAndEnterTheVerificationCodeText");
            // IsLoginGridVisible, WindowMinHeight and RectangleMinHeight are independent.
            // WindowMinHeight and RectangleMinHeight are layout numbers; changing one does not
            // resize anything bound to the other.
            IsLoginGridVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsLoginGridVisible");
            WindowMinHeight = new global::System.ComponentModel.PropertyChangedEventArgs("WindowMinHeight");
            RectangleMinHeight = new global::System.ComponentModel.PropertyChangedEventArgs("RectangleMinHeight");
            // IsSnackbarWithQueueActive differs from IsSnackbarActive near the top; each refreshes
            // only its own binding. IsAutoLoginEnabled is separate again.
            IsSnackbarWithQueueActive = new global::System.ComponentModel.PropertyChangedEventArgs("IsSnackbarWithQueueActive");
            IsAutoLoginEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsAutoLoginEnabled");
            // The view-model names from SignupViewModel to BootstrapperViewModel each refer to a
            // nested object. Replacing one and raising its name makes bindings whose path runs
            // through it re-resolve against the new instance.
            SignupViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("SignupViewModel");
            LoginControlViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("LoginControlViewModel");
            ConfirmSignupViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("ConfirmSignupViewModel");
            CustomerSystemSelectionViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("CustomerSystemSelectionViewModel");
            ConfirmMfaViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("ConfirmMfaViewModel");
            MfaRegistrationViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("MfaRegistrationViewModel");
            SmsMfaRegistrationViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("SmsMfaRegistrationViewModel");
            SoftwareTokenMfaRegistrationViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("SoftwareTokenMfaRegistrationViewModel");
            ConfirmMfaRegistrationViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("ConfirmMfaRegistrationViewModel");
            ForgotPasswordViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("ForgotPasswordViewModel");
            ConfirmForgotPasswordViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("ConfirmForgotPasswordViewModel");
            BootstrapperViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("BootstrapperViewModel");
            // ScrollViewerHeight, AvailableLanguagesCollectionView, SelectedLanguage and
            // VersionLabel are independent entries. A new language selection raises
            // SelectedLanguage only; texts that depend on the language need their own raises.
            ScrollViewerHeight = new global::System.ComponentModel.PropertyChangedEventArgs("ScrollViewerHeight");
            AvailableLanguagesCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("AvailableLanguagesCollectionView");
            SelectedLanguage = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedLanguage");
            VersionLabel = new global::System.ComponentModel.PropertyChangedEventArgs("VersionLabel");
            // PasswordRequirements and the requirement texts after it are separate. If each
            // requirement shows whether the typed password meets it, one keystroke can change
            // several and each changed name needs its own raise.
            PasswordRequirements = new global::System.ComponentModel.PropertyChangedEventArgs("PasswordRequirements");
            PasswordRequirementsInfoText = new global::System.ComponentModel.PropertyChangedEventArgs("PasswordRequirementsInfoText");
            PasswordRequirementsMinCharactersText = new global::System.ComponentModel.PropertyChangedEventArgs("PasswordRequirementsMinCharactersText");
            PasswordRequirementsLowerCaseText = new global::System.ComponentModel.PropertyChangedEventArgs("PasswordRequirementsLowerCaseText");
            PasswordRequirementsUpperCaseText = new global::System.ComponentModel.PropertyChangedEventArgs("PasswordRequirementsUpperCaseText");
            PasswordRequirementsSpecialCharactersText = new global::System.ComponentModel.PropertyChangedEventArgs("PasswordRequirementsSpecialCharactersText");
            PasswordRequirementsNumberText = new global::System.ComponentModel.PropertyChangedEventArgs("PasswordRequirementsNumberText");
            PasswordContainsInvalidCharactersText = new global::System.ComponentModel.PropertyChangedEventArgs("PasswordContainsInvalidCharactersText");
            // CognitoEnvironment is a plain name entry taken as it stands; the raise refreshes
            // only bindings on this exact string.
            CognitoEnvironment = new global::System.ComponentModel.PropertyChangedEventArgs("CognitoEnvironment");
            // The visibility flags from IsPasswordTextBoxVisible to IsResendMfaCodeButtonVisible
            // are independent. Moving from the password step to the code step hides one box and
            // shows the other, which takes two raises.
            IsPasswordTextBoxVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsPasswordTextBoxVisible");
            IsConfirmationCodeTextBoxVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsConfirmationCodeTextBoxVisible");
            IsRenewSessionButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsRenewSessionButtonVisible");
            IsResendMfaCodeButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsResendMfaCodeButtonVisible");
            // IsPasswordSnackbarActive and IsConfirmationCodeSnackbarActive, with their message
            // names, are two separate flag-and-text pairs. Setting the message before the flag
            // means a listener on the flag reads the new text.
            IsPasswordSnackbarActive = new global::System.ComponentModel.PropertyChangedEventArgs("IsPasswordSnackbarActive");
            IsConfirmationCodeSnackbarActive = new global::System.ComponentModel.PropertyChangedEventArgs("IsConfirmationCodeSnackbarActive");
            // IsSsoLoginUsed, RenewButtonText and SsoLoginButtonText are independent entries.
            IsSsoLoginUsed = new global::System.ComponentModel.PropertyChangedEventArgs("IsSsoLoginUsed");
            PasswordSnackbarMessage = new global::System.ComponentModel.PropertyChangedEventArgs("PasswordSnackbarMessage");
            ConfirmationCodeSnackbarMessage = new global::System.ComponentModel.PropertyChangedEventArgs("ConfirmationCodeSnackbarMessage");
            RenewButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("RenewButtonText");
            SsoLoginButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("SsoLoginButtonText");
            // CurrentPage, IsSignupConfirmVisible and FinishButtonText are separate. CurrentPage
            // differs from PageIndex and SelectedPage elsewhere in this list.
            CurrentPage = new global::System.ComponentModel.PropertyChangedEventArgs("CurrentPage");
            IsSignupConfirmVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsSignupConfirmVisible");
            FinishButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("FinishButtonText");
            // SignUpUsername, SignUpSelectedRegion and SignUpPassword are separate from their
            // login counterparts; raising one set leaves bindings on the other set untouched.
            SignUpUsername = new global::System.ComponentModel.PropertyChangedEventArgs("SignUpUsername");
            SignUpSelectedRegion = new global::System.ComponentModel.PropertyChangedEventArgs("SignUpSelectedRegion");
            SignUpPassword = new global::System.ComponentModel.PropertyChangedEventArgs("SignUpPassword");
            // ByProceedingYouAgreeToText, AcceptableUsePolicyText, AlreadyUserText and LogInText
            // are caption fragments with separate strings; each refreshes only its own part.
            ByProceedingYouAgreeToText = new global::System.ComponentModel.PropertyChangedEventArgs("ByProceedingYouAgreeToText");
            AcceptableUsePolicyText = new global::System.ComponentModel.PropertyChangedEventArgs("AcceptableUsePolicyText");
            AlreadyUserText = new global::System.ComponentModel.PropertyChangedEventArgs("AlreadyUserText");
            LogInText = new global::System.ComponentModel.PropertyChangedEventArgs("LogInText");
            // TotalCount, GridPageSize and PaginatorLabel are separate. If the label shows a page
            // count derived from both, 95 items at 20 per page give 5 pages and a page size of 50
            // gives 2, so a size change must raise PaginatorLabel as well.
            TotalCount = new global::System.ComponentModel.PropertyChangedEventArgs("TotalCount");
            GridPageSize = new global::System.ComponentModel.PropertyChangedEventArgs("GridPageSize");
            // IsPreviousButtonEnabled is separate from IsNextButtonEnabled above. On the first
            // page only the previous button is disabled, and moving to page 2 flips it, which
            // needs a raise.
            IsPreviousButtonEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsPreviousButtonEnabled");
            PaginatorLabel = new global::System.ComponentModel.PropertyChangedEventArgs("PaginatorLabel");
            // The paginator tooltips from PaginatorFirstPageToolTip to PaginatorLastPageToolTip
            // are four captions; each refreshes only its own tooltip.
            PaginatorFirstPageToolTip = new global::System.ComponentModel.PropertyChangedEventArgs("PaginatorFirstPageToolTip");
            PaginatorNextPageToolTip = new global::System.ComponentModel.PropertyChangedEventArgs("PaginatorNextPageToolTip");
            PaginatorPreviousPageToolTip = new global::System.ComponentModel.PropertyChangedEventArgs("PaginatorPreviousPageToolTip");
            PaginatorLastPageToolTip = new global::System.ComponentModel.PropertyChangedEventArgs("PaginatorLastPageToolTip");
            // ClearSearchCriteriaHeader, SearchHintText and GridLoadingText are plain entries.
            // ClearSearchCriteriaHeader differs from ClearSearchCriteriaLinkText above.
            ClearSearchCriteriaHeader = new global::System.ComponentModel.PropertyChangedEventArgs("ClearSearchCriteriaHeader");
            SearchHintText = new global::System.ComponentModel.PropertyChangedEventArgs("SearchHintText");
            GridLoadingText = new global::System.ComponentModel.PropertyChangedEventArgs("GridLoadingText");
            // TopBarViewModel refers to a nested object; a raise re-resolves bindings with a path
            // through it. IsShowTopBarButtonVisible and ShowTopBarButtonToolTip are independent
            // entries.
            TopBarViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("TopBarViewModel");
            IsShowTopBarButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsShowTopBarButtonVisible");
            ShowTopBarButtonToolTip = new global::System.ComponentModel.PropertyChangedEventArgs("ShowTopBarButtonToolTip");
            // The rights flags from HasManagePremisesRight to HasManageBlocklistGroupViewsRight
            // are separate. A rights change that affects several of them needs one raise for each.
            HasManagePremisesRight = new global::System.ComponentModel.PropertyChangedEventArgs("HasManagePremisesRight");
            HasManageUsersRight = new global::System.ComponentModel.PropertyChangedEventArgs("HasManageUsersRight");
            HasManageRolesRight = new global::System.ComponentModel.PropertyChangedEventArgs("HasManageRolesRight");
            HasManageProgrammingKeysRight = new global::System.ComponentModel.PropertyChangedEventArgs("HasManageProgrammingKeysRight");
            HasManageAuditTrailsRolesRight = new global::System.ComponentModel.PropertyChangedEventArgs("HasManageAuditTrailsRolesRight");
            HasManageBlocklistGroupViewsRight = new global::System.ComponentModel.PropertyChangedEventArgs("HasManageBlocklistGroupViewsRight");
            // The navigation captions from FrontPageText to ShowMenuTooltip are plain entries.
            // HideMenuTooltip and ShowMenuTooltip are two strings, so switching the menu state
            // with both captions shown needs both raised.
            FrontPageText = new global::System.ComponentModel.PropertyChangedEventArgs("FrontPageText");
            PremisesText = new global::System.ComponentModel.PropertyChangedEventArgs("PremisesText");
            LockingDevicesText = new global::System.ComponentModel.PropertyChangedEventArgs("LockingDevicesText");
            LockGroupsText = new global::System.ComponentModel.PropertyChangedEventArgs("LockGroupsText");
            UsersText = new global::System.ComponentModel.PropertyChangedEventArgs("UsersText");
            UserRolesText = new global::System.ComponentModel.PropertyChangedEventArgs("UserRolesText");
            AdministratorRolesText = new global::System.ComponentModel.PropertyChangedEventArgs("AdministratorRolesText");
            BlockedKeysText = new global::System.ComponentModel.PropertyChangedEventArgs("BlockedKeysText");
            ProgrammingKeysText = new global::System.ComponentModel.PropertyChangedEventArgs("ProgrammingKeysText");
            HideMenuTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("HideMenuTooltip");
            ShowMenuTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("ShowMenuTooltip");
            // ProgrammingStatus and OtherDevices are independent entries.
            ProgrammingStatus = new global::System.ComponentModel.PropertyChangedEventArgs("ProgrammingStatus");
            OtherDevices = new global::System.ComponentModel.PropertyChangedEventArgs("OtherDevices");
            // ShowRelaysButton, RelaysButtonText, IsRelaysVisible and Relays are separate.
            // Expanding the relays changes the visibility flag and possibly the caption, and each
            // needs its own raise.
            ShowRelaysButton = new global::System.ComponentModel.PropertyChangedEventArgs("ShowRelaysButton");
            RelaysButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("RelaysButtonText");
            IsRelaysVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsRelaysVisible");
            Relays = new global::System.ComponentModel.PropertyChangedEventArgs("Relays");
            // KeyBlockingGroup and the three names after it are separate. If the outdated flag
            // compares the programmed version with a newer one, say 3 against 4, a new programmed
            // version needs the flag and its styled text raised too.
            KeyBlockingGroup = new global::System.ComponentModel.PropertyChangedEventArgs("KeyBlockingGroup");
            KeyBlockingGroupProgrammedVersion = new global::System.ComponentModel.PropertyChangedEventArgs("KeyBlockingGroupProgrammedVersion");
            KeyBlockingGroupVersionOutdated = new global::System.ComponentModel.PropertyChangedEventArgs("KeyBlockingGroupVersionOutdated");
            KeyBlockingGroupVersionOutdatedStyledText = new global::System.ComponentModel.PropertyChangedEventArgs("KeyBlockingGroupVersionOutdatedStyledText");
            // Timezone here differs in case and spelling from TimeZoneId, SelectedTimeZone and the
            // other TimeZone names in this list. Each entry matches only its own exact spelling.
            Timezone = new global::System.ComponentModel.PropertyChangedEventArgs("Timezone");
            // AmountOfFeatures, IsOnline and SignalStrength are independent. A device going
            // offline changes IsOnline and possibly SignalStrength, and each needs its own raise.
            AmountOfFeatures = new global::System.ComponentModel.PropertyChangedEventArgs("AmountOfFeatures");
            IsOnline = new global::System.ComponentModel.PropertyChangedEventArgs("IsOnline");
            SignalStrength = new global::System.ComponentModel.PropertyChangedEventArgs("SignalStrength");
            // SoftwareVersion, HardwareVersion and DstVersion are separate. SoftwareVersion
            // differs from NewSoftwareVersion earlier in this list.
            SoftwareVersion = new global::System.ComponentModel.PropertyChangedEventArgs("SoftwareVersion");
            HardwareVersion = new global::System.ComponentModel.PropertyChangedEventArgs("HardwareVersion");
            DstVersion = new global::System.ComponentModel.PropertyChangedEventArgs("DstVersion");
            // LastActive and Created are plain entries.
            LastActive = new global::System.ComponentModel.PropertyChangedEventArgs("LastActive");
            Created = new global::System.ComponentModel.PropertyChangedEventArgs("Created");
            // IsDhcpUsed, ObtainDnsServerAutomatically and ServerCertificateSetting are separate
            // from the settings flags earlier in this list. If either group is derived from the
            // other, both groups need raising together.
            IsDhcpUsed = new global::System.ComponentModel.PropertyChangedEventArgs("IsDhcpUsed");
            ObtainDnsServerAutomatically = new global::System.ComponentModel.PropertyChangedEventArgs("ObtainDnsServerAutomatically");
            ServerCertificateSetting = new global::System.ComponentModel.PropertyChangedEventArgs("ServerCertificateSetting");
            // PropertiesDocument, Status and HasKeypad are independent. PropertiesDocument differs
            // from Document above.
            PropertiesDocument = new global::System.ComponentModel.PropertyChangedEventArgs("PropertiesDocument");
            Status = new global::System.ComponentModel.PropertyChangedEventArgs("Status");
            HasKeypad = new global::System.ComponentModel.PropertyChangedEventArgs("HasKeypad");
            // ShowOnlyBasicInformation, IsActive and IsLoading are separate flags. A load that
            // starts and ends raises IsLoading twice, once for each value.
            ShowOnlyBasicInformation = new global::System.ComponentModel.PropertyChangedEventArgs("ShowOnlyBasicInformation");
            IsActive = new global::System.ComponentModel.PropertyChangedEventArgs("IsActive");
            IsLoading = new global::System.ComponentModel.PropertyChangedEventArgs("IsLoading");
            // Subtitle here and SubTitle earlier differ only in the case of one letter; each
            // literal keeps its own spelling and matches only a property spelled the same way.
            Subtitle = new global::System.ComponentModel.PropertyChangedEventArgs("Subtitle");
            // IsOnlineStatusVisible, DiagnosticModeInfoHeader and IsDiagnosticModeHeaderVisible
            // are independent. Entering a diagnostic mode that shows a header raises both header
            // names if both change.
            IsOnlineStatusVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsOnlineStatusVisible");
            DiagnosticModeInfoHeader = new global::System.ComponentModel.PropertyChangedEventArgs("DiagnosticModeInfoHeader");
            IsDiagnosticModeHeaderVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsDiagnosticModeHeaderVisible");
            // RelayListText, RelayStatusText, RelayHasData, IsRelayInfoShown and
            // ShowHideButtonText are separate. If the button text toggles with IsRelayInfoShown,
            // each toggle needs both raised.
            RelayListText = new global::System.ComponentModel.PropertyChangedEventArgs("RelayListText");
            RelayStatusText = new global::System.ComponentModel.PropertyChangedEventArgs("RelayStatusText");
            RelayHasData = new global::System.ComponentModel.PropertyChangedEventArgs("RelayHasData");
            IsRelayInfoShown = new global::System.ComponentModel.PropertyChangedEventArgs("IsRelayInfoShown");
            ShowHideButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("ShowHideButtonText");
            // Mode and UnlockDuration are plain entries. UnlockDuration differs from
            // UnlockDurationInSeconds above.
            Mode = new global::System.ComponentModel.PropertyChangedEventArgs("Mode");
            UnlockDuration = new global::System.ComponentModel.PropertyChangedEventArgs("UnlockDuration");
            // CalendarName, CalendarDescription, CalendarValidityPeriod and
            // CalendarValidityPeriod2 are four strings. The trailing digit makes
            // CalendarValidityPeriod2 a separate name; raising it does not refresh bindings on
            // CalendarValidityPeriod.
            CalendarName = new global::System.ComponentModel.PropertyChangedEventArgs("CalendarName");
            CalendarDescription = new global::System.ComponentModel.PropertyChangedEventArgs("CalendarDescription");
            CalendarValidityPeriod = new global::System.ComponentModel.PropertyChangedEventArgs("CalendarValidityPeriod");
            CalendarValidityPeriod2 = new global::System.ComponentModel.PropertyChangedEventArgs("CalendarValidityPeriod2");
            // FilterPremisesButtonViewModel and PremiseIdsFilter are independent. A new filter set
            // raises PremiseIdsFilter only, unless the button object is also replaced.
            FilterPremisesButtonViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("FilterPremisesButtonViewModel");
            PremiseIdsFilter = new global::System.ComponentModel.PropertyChangedEventArgs("PremiseIdsFilter");
            // ParentsCollectionView, PremiseTypes, Parents and SelectedPremiseType are separate. A
            // new Parents list needs its view rebuilt and both names raised.
            ParentsCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("ParentsCollectionView");
            PremiseTypes = new global::System.ComponentModel.PropertyChangedEventArgs("PremiseTypes");
            Parents = new global::System.ComponentModel.PropertyChangedEventArgs("Parents");
            SelectedPremiseType = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedPremiseType");
            // PreviewText, SelectedParent, NamePrefix and Amount are independent. If the preview
            // is built from prefix and amount, say prefix A with amount 3, changing either must
            // also raise PreviewText.
            PreviewText = new global::System.ComponentModel.PropertyChangedEventArgs("PreviewText");
            SelectedParent = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedParent");
            NamePrefix = new global::System.ComponentModel.PropertyChangedEventArgs("NamePrefix");
            Amount = new global::System.ComponentModel.PropertyChangedEventArgs("Amount");
            // PremiseNameHelperText, IsEditing and SvgIconPath are plain entries; SvgIconPath
            // differs from SvgPath earlier.
            PremiseNameHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("PremiseNameHelperText");
            IsEditing = new global::System.ComponentModel.PropertyChangedEventArgs("IsEditing");
            SvgIconPath = new global::System.ComponentModel.PropertyChangedEventArgs("SvgIconPath");
            // IsIconSelectorVisible, ButtonBackgroundColor, SelectedPremiseIcon, IconButtons and
            // IconSelectorHeader are separate. Choosing a new icon may also change the background
            // color, and each changed name needs its own raise.
            IsIconSelectorVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsIconSelectorVisible");
            ButtonBackgroundColor = new global::System.ComponentModel.PropertyChangedEventArgs("ButtonBackgroundColor");
            SelectedPremiseIcon = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedPremiseIcon");
            IconButtons = new global::System.ComponentModel.PropertyChangedEventArgs("IconButtons");
            IconSelectorHeader = new global::System.ComponentModel.PropertyChangedEventArgs("IconSelectorHeader");
            // The premises-page captions from PremisesHeaderText to EditAttributesButtonText are
            // plain entries; each refreshes only its own text.
            PremisesHeaderText = new global::System.ComponentModel.PropertyChangedEventArgs("PremisesHeaderText");
            CreatePremisesButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("CreatePremisesButtonText");
            EditPremisesButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("EditPremisesButtonText");
            EditPrivatePremisesButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("EditPrivatePremisesButtonText");
            TagPrivatePremisesButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("TagPrivatePremisesButtonText");
            EditAttributesButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("EditAttributesButtonText");
            // SelectedLock, AllLocks, LockNames and TotalLocksCount are independent. If LockNames
            // is derived from AllLocks, a new lock list needs both raised, along with the count.
            SelectedLock = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedLock");
            AllLocks = new global::System.ComponentModel.PropertyChangedEventArgs("AllLocks");
            LockNames = new global::System.ComponentModel.PropertyChangedEventArgs("LockNames");
            TotalLocksCount = new global::System.ComponentModel.PropertyChangedEventArgs("TotalLocksCount");
            // IsLockProgrammingWarningTextVisible, LockProgrammingWarningText and
            // LockProgrammingWarningTooltip are three entries. Showing a new warning raises the
            // flag and the text, and the tooltip too if it changes.
            IsLockProgrammingWarningTextVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsLockProgrammingWarningTextVisible");
            LockProgrammingWarningText = new global::System.ComponentModel.PropertyChangedEventArgs("LockProgrammingWarningText");
            LockProgrammingWarningTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("LockProgrammingWarningTooltip");
            // IsChecked is a generic name. A listener on several items must use the sender to know
            // which one was checked.
            IsChecked = new global::System.ComponentModel.PropertyChangedEventArgs("IsChecked");
            // MaxLockCount and MinLockCount are separate. If a check requires the selection to
            // stay between them, say 1 to 10, raising a new MaxLockCount refreshes its bindings
            // but runs no check itself; whatever checks the range has to be started by the raiser.
            MaxLockCount = new global::System.ComponentModel.PropertyChangedEventArgs("MaxLockCount");
            // LockConfusingDescription is taken as it stands; only its exact spelling matters to
            // listeners.
            LockConfusingDescription = new global::System.ComponentModel.PropertyChangedEventArgs("LockConfusingDescription");
            MinLockCount = new global::System.ComponentModel.PropertyChangedEventArgs("MinLockCount");
            // PrivatePremises, IsSinglePremiseSelected and ShowNoLocksText are independent.
            // Selecting a second premise can flip IsSinglePremiseSelected, which needs its own
            // raise.
            PrivatePremises = new global::System.ComponentModel.PropertyChangedEventArgs("PrivatePremises");
            IsSinglePremiseSelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsSinglePremiseSelected");
            ShowNoLocksText = new global::System.ComponentModel.PropertyChangedEventArgs("ShowNoLocksText");
            // PrivatePremisesRoleSelector and PrivatePremisesLockSelector refer to objects. A
            // raise re-resolves bindings through them; it says nothing about changes inside them.
            PrivatePremisesRoleSelector = new global::System.ComponentModel.PropertyChangedEventArgs("PrivatePremisesRoleSelector");
            PrivatePremisesLockSelector = new global::System.ComponentModel.PropertyChangedEventArgs("PrivatePremisesLockSelector");
            // IsInitializing differs from IsInitialized earlier. A sequence that ends
            // initialization raises IsInitializing with its new value and, if exposed too,
            // IsInitialized.
            IsInitializing = new global::System.ComponentModel.PropertyChangedEventArgs("IsInitializing");
            // AssignedLocks, CurrentlySelectedUserRoles and AssignedUserRoles are separate.
            // Assigning roles updates the assigned set and may clear the current selection, which
            // needs two raises.
            AssignedLocks = new global::System.ComponentModel.PropertyChangedEventArgs("AssignedLocks");
            CurrentlySelectedUserRoles = new global::System.ComponentModel.PropertyChangedEventArgs("CurrentlySelectedUserRoles");
            AssignedUserRoles = new global::System.ComponentModel.PropertyChangedEventArgs("AssignedUserRoles");
            // IsVaryingAmountOfUserRoles, NotDisplayedCount and NotDisplayedText are independent.
            // If the text reports the count, say going from 4 to 5 hidden items, both need
            // raising.
            IsVaryingAmountOfUserRoles = new global::System.ComponentModel.PropertyChangedEventArgs("IsVaryingAmountOfUserRoles");
            NotDisplayedCount = new global::System.ComponentModel.PropertyChangedEventArgs("NotDisplayedCount");
            NotDisplayedText = new global::System.ComponentModel.PropertyChangedEventArgs("NotDisplayedText");
            // AllAvailableUserRoles and CurrentlySelectedPremises are plain collection names; a
            // raise means a new collection object.
            AllAvailableUserRoles = new global::System.ComponentModel.PropertyChangedEventArgs("AllAvailableUserRoles");
            CurrentlySelectedPremises = new global::System.ComponentModel.PropertyChangedEventArgs("CurrentlySelectedPremises");
            // TypeIcon, PremisesTitle and IsTagAsPrivatePremises are separate entries.
            TypeIcon = new global::System.ComponentModel.PropertyChangedEventArgs("TypeIcon");
            PremisesTitle = new global::System.ComponentModel.PropertyChangedEventArgs("PremisesTitle");
            IsTagAsPrivatePremises = new global::System.ComponentModel.PropertyChangedEventArgs("IsTagAsPrivatePremises");
            // ExistingPrivatePremises, PremiseNodeViewerViewModel and
            // PrivatePremisesEditorViewModel are independent. PremiseNodeViewerViewModel differs
            // from NodeViewerViewModel above.
            ExistingPrivatePremises = new global::System.ComponentModel.PropertyChangedEventArgs("ExistingPrivatePremises");
            PremiseNodeViewerViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("PremiseNodeViewerViewModel");
            PrivatePremisesEditorViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("PrivatePremisesEditorViewModel");
            // LinkedRoleIds, PremiseType, PrivateRole, LinkedLocks and ExistingLocks are separate.
            // LinkedRoleIds differs from LinkedRoles further down; each refreshes only its own
            // bindings.
            LinkedRoleIds = new global::System.ComponentModel.PropertyChangedEventArgs("LinkedRoleIds");
            PremiseType = new global::System.ComponentModel.PropertyChangedEventArgs("PremiseType");
            PrivateRole = new global::System.ComponentModel.PropertyChangedEventArgs("PrivateRole");
            LinkedLocks = new global::System.ComponentModel.PropertyChangedEventArgs("LinkedLocks");
            ExistingLocks = new global::System.ComponentModel.PropertyChangedEventArgs("ExistingLocks");
            // SelectedUserRole and AllUserRolesCollectionView are independent. A new role list
            // needs its view rebuilt and raised, and the selection raised too if it no longer
            // fits.
            SelectedUserRole = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedUserRole");
            AllUserRolesCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("AllUserRolesCollectionView");
            // FirstName and LastName are separate from Fullname and UserInitials further down. If
            // the full name is composed from the two parts, changing LastName must also raise
            // Fullname and UserInitials.
            FirstName = new global::System.ComponentModel.PropertyChangedEventArgs("FirstName");
            LastName = new global::System.ComponentModel.PropertyChangedEventArgs("LastName");
            // AvailableAdministrators, SelectedAdministrator and the two AutomationId names are
            // independent. AutomationIdForAdminComboBox and AutomationIdForRemoveButton differ
            // from AutomationId near the top.
            AvailableAdministrators = new global::System.ComponentModel.PropertyChangedEventArgs("AvailableAdministrators");
            SelectedAdministrator = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedAdministrator");
            AutomationIdForAdminComboBox = new global::System.ComponentModel.PropertyChangedEventArgs("AutomationIdForAdminComboBox");
            AutomationIdForRemoveButton = new global::System.ComponentModel.PropertyChangedEventArgs("AutomationIdForRemoveButton");
            // AvailableAdministratorsListCollectionView, IsRemoveButtonVisible and IsEditable are
            // separate. If the remove button is hidden when only one administrator remains,
            // removing the second-to-last needs the flag raised.
            AvailableAdministratorsListCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("AvailableAdministratorsListCollectionView");
            IsRemoveButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsRemoveButtonVisible");
            IsEditable = new global::System.ComponentModel.PropertyChangedEventArgs("IsEditable");
            // AdministratorSelectionControls, IsAtLeastOneAdministratorErrorVisible and
            // IsAdministratorListRestricted are independent. Emptying the selection can turn the
            // error on, which needs its own raise.
            AdministratorSelectionControls = new global::System.ComponentModel.PropertyChangedEventArgs("AdministratorSelectionControls");
            IsAtLeastOneAdministratorErrorVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsAtLeastOneAdministratorErrorVisible");
            IsAdministratorListRestricted = new global::System.ComponentModel.PropertyChangedEventArgs("IsAdministratorListRestricted");
            // LabelHelperText, ErrorState and IsEditingEnabled are plain entries; ErrorState
            // differs from HasError and ErrorText earlier.
            LabelHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("LabelHelperText");
            ErrorState = new global::System.ComponentModel.PropertyChangedEventArgs("ErrorState");
            IsEditingEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsEditingEnabled");
            // ProgrammingKey, IsLabelEditingEnabled, IsAdminEditingVisible, AllAdminUsers,
            // ProgrammingKeysHeader and Administrators are separate. A new ProgrammingKey may
            // change both editing flags, and each changed flag needs its own raise.
            ProgrammingKey = new global::System.ComponentModel.PropertyChangedEventArgs("ProgrammingKey");
            IsLabelEditingEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsLabelEditingEnabled");
            IsAdminEditingVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsAdminEditingVisible");
            AllAdminUsers = new global::System.ComponentModel.PropertyChangedEventArgs("AllAdminUsers");
            ProgrammingKeysHeader = new global::System.ComponentModel.PropertyChangedEventArgs("ProgrammingKeysHeader");
            Administrators = new global::System.ComponentModel.PropertyChangedEventArgs("Administrators");
            // CustomerSystemHeader, ChangeCustomerSystemTooltipText, AvailableCustomerSystems and
            // HasMultipleCustomerSystems are independent. If the flag is true with 2 or more
            // systems, a list going from 2 to 1 needs the flag raised as well.
            CustomerSystemHeader = new global::System.ComponentModel.PropertyChangedEventArgs("CustomerSystemHeader");
            ChangeCustomerSystemTooltipText = new global::System.ComponentModel.PropertyChangedEventArgs("ChangeCustomerSystemTooltipText");
            AvailableCustomerSystems = new global::System.ComponentModel.PropertyChangedEventArgs("AvailableCustomerSystems");
            HasMultipleCustomerSystems = new global::System.ComponentModel.PropertyChangedEventArgs("HasMultipleCustomerSystems");
            // IsQuickActionsVisible, IsServerOnline, IsSignalOnline, IsTopBarVisible and
            // UserPopupViewModel are separate. Losing the server connection raises IsServerOnline;
            // the tooltips that describe it need their own raises.
            IsQuickActionsVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsQuickActionsVisible");
            IsServerOnline = new global::System.ComponentModel.PropertyChangedEventArgs("IsServerOnline");
            IsSignalOnline = new global::System.ComponentModel.PropertyChangedEventArgs("IsSignalOnline");
            IsTopBarVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsTopBarVisible");
            UserPopupViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("UserPopupViewModel");
            // ProgrammingKeyState, LockState, KeyFobState, KeyTooltip, K5KeyState, ConnectedLock,
            // ValidLockTooltip and ConnectedKey are independent. Connecting a lock changes
            // ConnectedLock and LockState, which takes two raises, plus any tooltip that changes.
            ProgrammingKeyState = new global::System.ComponentModel.PropertyChangedEventArgs("ProgrammingKeyState");
            LockState = new global::System.ComponentModel.PropertyChangedEventArgs("LockState");
            KeyFobState = new global::System.ComponentModel.PropertyChangedEventArgs("KeyFobState");
            KeyTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("KeyTooltip");
            K5KeyState = new global::System.ComponentModel.PropertyChangedEventArgs("K5KeyState");
            ConnectedLock = new global::System.ComponentModel.PropertyChangedEventArgs("ConnectedLock");
            ValidLockTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("ValidLockTooltip");
            ConnectedKey = new global::System.ComponentModel.PropertyChangedEventArgs("ConnectedKey");
            // CustomerSystemSelectorViewModel, CanRefresh and QuickActionsButton are separate
            // entries; CanRefresh refreshes bindings only and does not re-query any command.
            CustomerSystemSelectorViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("CustomerSystemSelectorViewModel");
            CanRefresh = new global::System.ComponentModel.PropertyChangedEventArgs("CanRefresh");
            QuickActionsButton = new global::System.ComponentModel.PropertyChangedEventArgs("QuickActionsButton");
            // The tooltip names from ServerConnectedTooltip to InvalidAccessPointTooltip are plain
            // entries. Switching from connected to not connected shows a different tooltip, but
            // each name is raised only if its own text changes.
            ServerConnectedTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("ServerConnectedTooltip");
            ServerNotConnectedTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("ServerNotConnectedTooltip");
            ValidProgrammingKeyConnectedTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("ValidProgrammingKeyConnectedTooltip");
            InvalidProgrammingKeyConnectedTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("InvalidProgrammingKeyConnectedTooltip");
            EmptyProgrammingKeyConnectedTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("EmptyProgrammingKeyConnectedTooltip");
            EmptyAccessPointTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("EmptyAccessPointTooltip");
            InvalidAccessPointTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("InvalidAccessPointTooltip");
            // The top-bar captions from HideTopBarText to LogOutText are independent.
            // PopupDeleteSydetoIdText differs from DeleteSydetoIdText earlier in this list.
            HideTopBarText = new global::System.ComponentModel.PropertyChangedEventArgs("HideTopBarText");
            RefreshTooltipText = new global::System.ComponentModel.PropertyChangedEventArgs("RefreshTooltipText");
            SupportButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("SupportButtonText");
            UserGuideItemText = new global::System.ComponentModel.PropertyChangedEventArgs("UserGuideItemText");
            VersionInfoItemText = new global::System.ComponentModel.PropertyChangedEventArgs("VersionInfoItemText");
            ProfileButtonTooltipText = new global::System.ComponentModel.PropertyChangedEventArgs("ProfileButtonTooltipText");
            PopupDeleteSydetoIdText = new global::System.ComponentModel.PropertyChangedEventArgs("PopupDeleteSydetoIdText");
            LanguageText = new global::System.ComponentModel.PropertyChangedEventArgs("LanguageText");
            LogOutText = new global::System.ComponentModel.PropertyChangedEventArgs("LogOutText");
            // Fullname and UserInitials are separate. If the initials come from the name, say two
            // letters from a first and last name, a name change needs both raised.
            Fullname = new global::System.ComponentModel.PropertyChangedEventArgs("Fullname");
            UserInitials = new global::System.ComponentModel.PropertyChangedEventArgs("UserInitials");
            // IsAccessTimesVisible, ExistingRoles, ManageUserRolePagePageViewModels and
            // CurrentTabIndex are independent entries. CurrentTabIndex differs from
            // SelectedTabIndex and SelectedTabPageIndex earlier.
            IsAccessTimesVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsAccessTimesVisible");
            ExistingRoles = new global::System.ComponentModel.PropertyChangedEventArgs("ExistingRoles");
            ManageUserRolePagePageViewModels = new global::System.ComponentModel.PropertyChangedEventArgs("ManageUserRolePagePageViewModels");
            CurrentTabIndex = new global::System.ComponentModel.PropertyChangedEventArgs("CurrentTabIndex");
            // AccessTimeType, CommonTimeProfilesControlViewModel and LockListSelectorViewModel are
            // separate. Changing the access time type may hide or show profile controls, and each
            // flag that changes needs its own raise.
            AccessTimeType = new global::System.ComponentModel.PropertyChangedEventArgs("AccessTimeType");
            CommonTimeProfilesControlViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("CommonTimeProfilesControlViewModel");
            LockListSelectorViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("LockListSelectorViewModel");
            // AreTimeProfilesWeekdaySelectionsValid and AreTimeProfilesDurationsValid cover all
            // profiles, while IsTimeProfileDaysSelectionValid and IsTimeProfileDurationValid
            // further down name the same checks for one profile. An edit that invalidates one
            // profile needs both the single and the collective name raised.
            AreTimeProfilesWeekdaySelectionsValid = new global::System.ComponentModel.PropertyChangedEventArgs("AreTimeProfilesWeekdaySelectionsValid");
            AreTimeProfilesDurationsValid = new global::System.ComponentModel.PropertyChangedEventArgs("AreTimeProfilesDurationsValid");
            // IgnoreValidation and the layout flags after it are independent. Setting
            // IgnoreValidation does not re-raise any validity name on its own.
            IgnoreValidation = new global::System.ComponentModel.PropertyChangedEventArgs("IgnoreValidation");
            AreWeekdaysVisible = new global::System.ComponentModel.PropertyChangedEventArgs("AreWeekdaysVisible");
            ShouldShowHeaderRow = new global::System.ComponentModel.PropertyChangedEventArgs("ShouldShowHeaderRow");
            AreWeekdaysAndTimeSelectorInSameRow = new global::System.ComponentModel.PropertyChangedEventArgs("AreWeekdaysAndTimeSelectorInSameRow");
            IsLastElementInSameRow = new global::System.ComponentModel.PropertyChangedEventArgs("IsLastElementInSameRow");
            // EndTime here and StartTime further down are apart in the list, which has no effect.
            // If a profile runs from 08:00 to 17:00 and the start moves to 18:00, the duration
            // becomes invalid, and IsTimeProfileDurationValid must be raised along with StartTime.
            EndTime = new global::System.ComponentModel.PropertyChangedEventArgs("EndTime");
            // The seven weekday flags, from IsFridayAllowed to IsWednesdayAllowed, are not in
            // weekday order, which makes no difference to listeners. Allowing all 7 days takes 7
            // raises, plus IsTimeProfileDaysSelectionValid if the selection's validity changes.
            IsFridayAllowed = new global::System.ComponentModel.PropertyChangedEventArgs("IsFridayAllowed");
            IsMondayAllowed = new global::System.ComponentModel.PropertyChangedEventArgs("IsMondayAllowed");
            IsSaturdayAllowed = new global::System.ComponentModel.PropertyChangedEventArgs("IsSaturdayAllowed");
            IsSundayAllowed = new global::System.ComponentModel.PropertyChangedEventArgs("IsSundayAllowed");
            IsThursdayAllowed = new global::System.ComponentModel.PropertyChangedEventArgs("IsThursdayAllowed");
            IsTimeProfileDaysSelectionValid = new global::System.ComponentModel.PropertyChangedEventArgs("IsTimeProfileDaysSelectionValid");
            IsTimeProfileDurationValid = new global::System.ComponentModel.PropertyChangedEventArgs("IsTimeProfileDurationValid");
            // IsWeekdaysCheckboxesVertical and IsTimePickersVertical are separate layout flags; a
            // layout change that affects both needs two raises.
            IsWeekdaysCheckboxesVertical = new global::System.ComponentModel.PropertyChangedEventArgs("IsWeekdaysCheckboxesVertical");
            IsTimePickersVertical = new global::System.ComponentModel.PropertyChangedEventArgs("IsTimePickersVertical");
            IsTuesdayAllowed = new global::System.ComponentModel.PropertyChangedEventArgs("IsTuesdayAllowed");
            IsWednesdayAllowed = new global::System.ComponentModel.PropertyChangedEventArgs("IsWednesdayAllowed");
            // RoundUpTimeSpan and StartTime are independent. If start times are rounded up to a
            // step, a new step does not change existing times unless the source recomputes and
            // raises them.
            RoundUpTimeSpan = new global::System.ComponentModel.PropertyChangedEventArgs("RoundUpTimeSpan");
            StartTime = new global::System.ComponentModel.PropertyChangedEventArgs("StartTime");
            // IsWarningActive, WarningTooltip and the feature names after them are separate.
            // Activating a warning with a new tooltip needs both raised.
            IsWarningActive = new global::System.ComponentModel.PropertyChangedEventArgs("IsWarningActive");
            WarningTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("WarningTooltip");
            FeatureName = new global::System.ComponentModel.PropertyChangedEventArgs("FeatureName");
            FeatureTitle = new global::System.ComponentModel.PropertyChangedEventArgs("FeatureTitle");
            FeatureWarningTooltip = new global::System.ComponentModel.PropertyChangedEventArgs("FeatureWarningTooltip");
            IsFeatureExpanded = new global::System.ComponentModel.PropertyChangedEventArgs("IsFeatureExpanded");
            // UserPermissions, UserFeatures, IsFeatureListVisible and IsPermissionExpanded are
            // independent. IsPermissionExpanded differs from IsFeatureExpanded just above.
            UserPermissions = new global::System.ComponentModel.PropertyChangedEventArgs("UserPermissions");
            UserFeatures = new global::System.ComponentModel.PropertyChangedEventArgs("UserFeatures");
            IsFeatureListVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsFeatureListVisible");
            IsPermissionExpanded = new global::System.ComponentModel.PropertyChangedEventArgs("IsPermissionExpanded");
            // PermissionInfoTitle, PermissionAbilities, UserRolesHeader and
            // ManageUserRolesButtonText are plain entries.
            PermissionInfoTitle = new global::System.ComponentModel.PropertyChangedEventArgs("PermissionInfoTitle");
            PermissionAbilities = new global::System.ComponentModel.PropertyChangedEventArgs("PermissionAbilities");
            UserRolesHeader = new global::System.ComponentModel.PropertyChangedEventArgs("UserRolesHeader");
            ManageUserRolesButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("ManageUserRolesButtonText");
            // The user-form names from Company to ToggleAdditionalOptionsButtonText are separate.
            // Each field and its helper text, such as LastName with LastNameHelperText, are two
            // strings, so validating a field means raising both.
            Company = new global::System.ComponentModel.PropertyChangedEventArgs("Company");
            EmailInfoText = new global::System.ComponentModel.PropertyChangedEventArgs("EmailInfoText");
            LastNameHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("LastNameHelperText");
            FirstNameHelperText = new global::System.ComponentModel.PropertyChangedEventArgs("FirstNameHelperText");
            EndDateOfEmployment = new global::System.ComponentModel.PropertyChangedEventArgs("EndDateOfEmployment");
            EndDataOfEmploymentHintText = new global::System.ComponentModel.PropertyChangedEventArgs("EndDataOfEmploymentHintText");
            LanguageHintText = new global::System.ComponentModel.PropertyChangedEventArgs("LanguageHintText");
            // Info1 and Info2 differ only in their trailing digit and are separate entries;
            // raising one leaves the other's bindings as they were.
            Info1 = new global::System.ComponentModel.PropertyChangedEventArgs("Info1");
            Info2 = new global::System.ComponentModel.PropertyChangedEventArgs("Info2");
            IsEmailEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsEmailEnabled");
            Language = new global::System.ComponentModel.PropertyChangedEventArgs("Language");
            PhoneNumber = new global::System.ComponentModel.PropertyChangedEventArgs("PhoneNumber");
            ShowAdditionalOptions = new global::System.ComponentModel.PropertyChangedEventArgs("ShowAdditionalOptions");
            StreetAddress = new global::System.ComponentModel.PropertyChangedEventArgs("StreetAddress");
            ToggleAdditionalOptionsButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("ToggleAdditionalOptionsButtonText");
            // HasSharedRoles, the key container names and PhoneKeySelectionLabel are independent.
            // HasSharedRoles differs from SharedRoles and IsSharedRole further down.
            HasSharedRoles = new global::System.ComponentModel.PropertyChangedEventArgs("HasSharedRoles");
            KeyFobItemContainerViewModels = new global::System.ComponentModel.PropertyChangedEventArgs("KeyFobItemContainerViewModels");
            K5KeyItemContainerViewModels = new global::System.ComponentModel.PropertyChangedEventArgs("K5KeyItemContainerViewModels");
            PhoneKeySourceItemContainerViewModel = new global::System.ComponentModel.PropertyChangedEventArgs("PhoneKeySourceItemContainerViewModel");
            PhoneKeySelectionLabel = new global::System.ComponentModel.PropertyChangedEventArgs("PhoneKeySelectionLabel");
            // KeyFobCheckboxText and K5KeyCheckboxText pair with KeyFobCount and K5KeyCount. If a
            // checkbox text includes its count, a count change from 2 to 3 needs both the count
            // and the text raised.
            KeyFobCheckboxText = new global::System.ComponentModel.PropertyChangedEventArgs("KeyFobCheckboxText");
            K5KeyCheckboxText = new global::System.ComponentModel.PropertyChangedEventArgs("K5KeyCheckboxText");
            KeyFobCount = new global::System.ComponentModel.PropertyChangedEventArgs("KeyFobCount");
            K5KeyCount = new global::System.ComponentModel.PropertyChangedEventArgs("K5KeyCount");
            // RoleInformationForCombinedShares, OriginallyAssignedRoles and PhoneKey are separate
            // entries.
            RoleInformationForCombinedShares = new global::System.ComponentModel.PropertyChangedEventArgs("RoleInformationForCombinedShares");
            OriginallyAssignedRoles = new global::System.ComponentModel.PropertyChangedEventArgs("OriginallyAssignedRoles");
            PhoneKey = new global::System.ComponentModel.PropertyChangedEventArgs("PhoneKey");
            // KeyFobControlsCollectionView and K5KeyControlsCollectionView are separate views; a
            // new source list for one needs only that view rebuilt and raised.
            KeyFobControlsCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("KeyFobControlsCollectionView");
            K5KeyControlsCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("K5KeyControlsCollectionView");
            // IsPhoneKeySelected, IsKeyFobSelected and IsK5KeySelected are independent flags.
            // Selecting a different key source that unselects the previous one needs two raises.
            IsPhoneKeySelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsPhoneKeySelected");
            IsKeyFobSelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyFobSelected");
            IsK5KeySelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsK5KeySelected");
            // ArePhoneDetailsVisible, IsSourcesListVisible and PhoneDetailsExpandedText are
            // separate. Expanding the phone details changes the flag and the caption, which takes
            // two raises.
            ArePhoneDetailsVisible = new global::System.ComponentModel.PropertyChangedEventArgs("ArePhoneDetailsVisible");
            IsSourcesListVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsSourcesListVisible");
            PhoneDetailsExpandedText = new global::System.ComponentModel.PropertyChangedEventArgs("PhoneDetailsExpandedText");
            // AccessPointsCount and AccessPointsSummary are separate. If the summary mentions the
            // count, a change from 12 to 13 access points needs both raised.
            AccessPointsCount = new global::System.ComponentModel.PropertyChangedEventArgs("AccessPointsCount");
            AccessPointsSummary = new global::System.ComponentModel.PropertyChangedEventArgs("AccessPointsSummary");
            // SelectedPhoneKeyRoles, AllSelectedRoles and the two selection-enabled flags are
            // independent. If AllSelectedRoles combines the per-source selections, adding a phone
            // key role must raise it too.
            SelectedPhoneKeyRoles = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedPhoneKeyRoles");
            AllSelectedRoles = new global::System.ComponentModel.PropertyChangedEventArgs("AllSelectedRoles");
            IsKeyFobSelectionEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyFobSelectionEnabled");
            IsK5KeySelectionEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsK5KeySelectionEnabled");
            // UnblockButtonText, ShowAdministratorRolesText and the administrator-role names after
            // them are separate entries. UnblockButtonText differs from UnblockKeyText earlier.
            UnblockButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("UnblockButtonText");
            ShowAdministratorRolesText = new global::System.ComponentModel.PropertyChangedEventArgs("ShowAdministratorRolesText");
            AdministratorRoles = new global::System.ComponentModel.PropertyChangedEventArgs("AdministratorRoles");
            AllRoles = new global::System.ComponentModel.PropertyChangedEventArgs("AllRoles");
            AdministratorRolesCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("AdministratorRolesCollectionView");
            IsAdministratorRolesVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsAdministratorRolesVisible");
            // LastRowHeight is a layout number with its own entry; a height change raises only
            // this name.
            LastRowHeight = new global::System.ComponentModel.PropertyChangedEventArgs("LastRowHeight");
            // UserRoles, CombinedShares and their views are two items-and-view pairs. A new
            // UserRoles list needs UserRolesCollectionView rebuilt and both raised, without
            // touching the CombinedShares pair.
            UserRoles = new global::System.ComponentModel.PropertyChangedEventArgs("UserRoles");
            CombinedShares = new global::System.ComponentModel.PropertyChangedEventArgs("CombinedShares");
            UserRolesCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("UserRolesCollectionView");
            CombinedSharesCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("CombinedSharesCollectionView");
            // SharedRoles, BlocklistGroups and UserSelectedBlocklistGroup are independent.
            // UserSelectedBlocklistGroup differs from SelectedBlocklistGroup earlier.
            SharedRoles = new global::System.ComponentModel.PropertyChangedEventArgs("SharedRoles");
            BlocklistGroups = new global::System.ComponentModel.PropertyChangedEventArgs("BlocklistGroups");
            UserSelectedBlocklistGroup = new global::System.ComponentModel.PropertyChangedEventArgs("UserSelectedBlocklistGroup");
            // IsKeyBlockingGroupExplanationVisible, KeyBlockingGroupExpandedText and
            // IsShowAccessExpanded are separate. Expanding the explanation needs the flag and its
            // caption raised.
            IsKeyBlockingGroupExplanationVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyBlockingGroupExplanationVisible");
            KeyBlockingGroupExpandedText = new global::System.ComponentModel.PropertyChangedEventArgs("KeyBlockingGroupExpandedText");
            IsShowAccessExpanded = new global::System.ComponentModel.PropertyChangedEventArgs("IsShowAccessExpanded");
            // IsKeyFobDeleted, IsKeyFobCleared and IsKeyFobEdited are independent flags. A fob
            // that is first edited and then deleted needs a raise for each flag as it changes.
            IsKeyFobDeleted = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyFobDeleted");
            IsKeyFobCleared = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyFobCleared");
            IsKeyFobEdited = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyFobEdited");
            // IsKeySourceItemContainerEnabled and the radio-button visibility flags after it are
            // separate. Hiding a radio button that was selected also changes its selection flag,
            // which needs its own raise.
            IsKeySourceItemContainerEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeySourceItemContainerEnabled");
            IsSaveDraftRadioButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsSaveDraftRadioButtonVisible");
            IsKeepCurrentStateRadioButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeepCurrentStateRadioButtonVisible");
            IsProgramKeyOtaRadioButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsProgramKeyOtaRadioButtonVisible");
            IsProgramKeyRadioButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsProgramKeyRadioButtonVisible");
            // The four selection flags from IsSaveDraftSelected to IsProgramKeySelected are
            // separate names. Switching from one option to another changes two values, the old one
            // to false and the new one to true, and both names need raising for both buttons to
            // redraw.
            IsSaveDraftSelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsSaveDraftSelected");
            IsKeepCurrentStateSelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeepCurrentStateSelected");
            IsProgramKeyOtaSelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsProgramKeyOtaSelected");
            IsProgramKeySelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsProgramKeySelected");
            // IsKeyFobDeleteButtonVisible, IsMemoryFull and IsKeyActionSelectionVisible are
            // independent. A full memory may hide the action selection, and each changed flag
            // needs its own raise.
            IsKeyFobDeleteButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyFobDeleteButtonVisible");
            IsMemoryFull = new global::System.ComponentModel.PropertyChangedEventArgs("IsMemoryFull");
            IsKeyActionSelectionVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyActionSelectionVisible");
            // IsKeyFobClearButtonVisible, IsKeyFobSetToBeCleared and the container flags after
            // them are separate. Marking a fob to be cleared can hide its clear button, which
            // takes two raises.
            IsKeyFobClearButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyFobClearButtonVisible");
            IsKeyFobSetToBeCleared = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyFobSetToBeCleared");
            IsKeyContainerHeaderVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyContainerHeaderVisible");
            IsKeyContainerVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyContainerVisible");
            IsKeyFobActionsEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsKeyFobActionsEnabled");
            // MemoryUsagePercentage and MemoryLimitPercentage are separate from IsMemoryFull
            // above. If IsMemoryFull compares usage with the limit, say 92 against 90, a usage
            // change must raise IsMemoryFull as well.
            MemoryUsagePercentage = new global::System.ComponentModel.PropertyChangedEventArgs("MemoryUsagePercentage");
            MemoryLimitPercentage = new global::System.ComponentModel.PropertyChangedEventArgs("MemoryLimitPercentage");
            // LockCount and ShowLocksButtonText are separate. If the caption shows the count, a
            // change from 5 to 6 locks needs both raised.
            LockCount = new global::System.ComponentModel.PropertyChangedEventArgs("LockCount");
            ShowLocksButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("ShowLocksButtonText");
            // KeyState and BlockingState are independent entries. KeyState differs from
            // KeyFobState and K5KeyState earlier.
            KeyState = new global::System.ComponentModel.PropertyChangedEventArgs("KeyState");
            BlockingState = new global::System.ComponentModel.PropertyChangedEventArgs("BlockingState");
            // SelectedRoles and the blocklist-group names after it are separate. If the selectable
            // groups are filtered by the chosen roles, adding a role needs
            // BlocklistGroupsFilteredByRoles raised too.
            SelectedRoles = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedRoles");
            IsBlocklistGroupSelectionVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsBlocklistGroupSelectionVisible");
            SelectableBlocklistGroups = new global::System.ComponentModel.PropertyChangedEventArgs("SelectableBlocklistGroups");
            BlocklistGroupsFilteredByRoles = new global::System.ComponentModel.PropertyChangedEventArgs("BlocklistGroupsFilteredByRoles");
            // BlocklistGroup, IsBlocklistGroupEnabled and LabelPrettified are independent.
            // LabelPrettified differs from Label; if it is derived from Label, a label change
            // needs both raised.
            BlocklistGroup = new global::System.ComponentModel.PropertyChangedEventArgs("BlocklistGroup");
            IsBlocklistGroupEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsBlocklistGroupEnabled");
            LabelPrettified = new global::System.ComponentModel.PropertyChangedEventArgs("LabelPrettified");
            // IsBlockedKeyWarningVisible, UnblockBannerText and SourcesOnKeyText are separate; a
            // warning shown with new banner text needs both names raised.
            IsBlockedKeyWarningVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsBlockedKeyWarningVisible");
            UnblockBannerText = new global::System.ComponentModel.PropertyChangedEventArgs("UnblockBannerText");
            SourcesOnKeyText = new global::System.ComponentModel.PropertyChangedEventArgs("SourcesOnKeyText");
            // IsValid and ValidationErrorMessage are separate. A value that becomes invalid
            // changes both, so a listener on IsValid may run before the message has been raised.
            IsValid = new global::System.ComponentModel.PropertyChangedEventArgs("IsValid");
            ValidationErrorMessage = new global::System.ComponentModel.PropertyChangedEventArgs("ValidationErrorMessage");
            // IsLockListVisible, LocksBySource and IsShowLocksBySourceEnabled are independent. A
            // new LocksBySource that is empty may disable the show button, which needs its own
            // raise.
            IsLockListVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsLockListVisible");
            LocksBySource = new global::System.ComponentModel.PropertyChangedEventArgs("LocksBySource");
            IsShowLocksBySourceEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsShowLocksBySourceEnabled");
            // IsSharedRoleWarningVisible, AreValidityPeriodsVisible and
            // PrivatePremisesCollectionView are separate. AreValidityPeriodsVisible differs from
            // IsValidityPeriodsVisible further down.
            IsSharedRoleWarningVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsSharedRoleWarningVisible");
            AreValidityPeriodsVisible = new global::System.ComponentModel.PropertyChangedEventArgs("AreValidityPeriodsVisible");
            PrivatePremisesCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("PrivatePremisesCollectionView");
            // IsShowOnlyUnassignedFilterSelected, IanaTimeZones and LinkedRoles are independent
            // entries. Turning the unassigned filter on changes which items a view shows but not
            // the filter flag of any other list.
            IsShowOnlyUnassignedFilterSelected = new global::System.ComponentModel.PropertyChangedEventArgs("IsShowOnlyUnassignedFilterSelected");
            IanaTimeZones = new global::System.ComponentModel.PropertyChangedEventArgs("IanaTimeZones");
            LinkedRoles = new global::System.ComponentModel.PropertyChangedEventArgs("LinkedRoles");
            // LocksText, AreLocksDetailsExpanded and LocksExpanderButtonText are separate.
            // Expanding the locks details needs the flag and the caption raised.
            LocksText = new global::System.ComponentModel.PropertyChangedEventArgs("LocksText");
            AreLocksDetailsExpanded = new global::System.ComponentModel.PropertyChangedEventArgs("AreLocksDetailsExpanded");
            LocksExpanderButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("LocksExpanderButtonText");
            // AreDetailsExpanded and the linked-role and validity flags after it are independent.
            // IsLinkedRolesInfoShownInEditUserMode and IsLinkedRolesInfoShownInAddUserMode are two
            // strings, one per mode.
            AreDetailsExpanded = new global::System.ComponentModel.PropertyChangedEventArgs("AreDetailsExpanded");
            IsLinkedRolesInfoShownInEditUserMode = new global::System.ComponentModel.PropertyChangedEventArgs("IsLinkedRolesInfoShownInEditUserMode");
            IsValidityChangesExplanationVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsValidityChangesExplanationVisible");
            ShowValidityPeriodAddButtonAsLastItem = new global::System.ComponentModel.PropertyChangedEventArgs("ShowValidityPeriodAddButtonAsLastItem");
            // AreUsersDetailsExpanded and UserExpanderButtonText pair a state with its caption,
            // following the same pattern as the locks pair above.
            AreUsersDetailsExpanded = new global::System.ComponentModel.PropertyChangedEventArgs("AreUsersDetailsExpanded");
            UserExpanderButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("UserExpanderButtonText");
            IsLinkedRolesInfoShownInAddUserMode = new global::System.ComponentModel.PropertyChangedEventArgs("IsLinkedRolesInfoShownInAddUserMode");
            // IsValidityPeriodsVisible, IsRolesEditable, IsUserAssigned and the validity flags
            // after it are separate. Modifying a period sets IsValidityPeriodsModified and may
            // show the explanation, and each changed flag needs its own raise.
            IsValidityPeriodsVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsValidityPeriodsVisible");
            IsRolesEditable = new global::System.ComponentModel.PropertyChangedEventArgs("IsRolesEditable");
            IsUserAssigned = new global::System.ComponentModel.PropertyChangedEventArgs("IsUserAssigned");
            IsValidityPeriodsModified = new global::System.ComponentModel.PropertyChangedEventArgs("IsValidityPeriodsModified");
            IsValidityChangesExplanationDiscarded = new global::System.ComponentModel.PropertyChangedEventArgs("IsValidityChangesExplanationDiscarded");
            // ShowBannerForLinkedRoles and the time-zone names after it are independent.
            // ToggleTimeZonesText usually changes whenever AreTimeZonesVisible does, and both need
            // raising.
            ShowBannerForLinkedRoles = new global::System.ComponentModel.PropertyChangedEventArgs("ShowBannerForLinkedRoles");
            AreTimeZonesVisible = new global::System.ComponentModel.PropertyChangedEventArgs("AreTimeZonesVisible");
            ToggleTimeZonesText = new global::System.ComponentModel.PropertyChangedEventArgs("ToggleTimeZonesText");
            ShouldShowTimeZoneComboBox = new global::System.ComponentModel.PropertyChangedEventArgs("ShouldShowTimeZoneComboBox");
            // IsValidityPeriodControlContainerVisible, NotifySharedRoleValidity and
            // NotificationTextSharedRoleValidityChanged are separate. Showing a notification with
            // new text needs the flag and the text raised.
            IsValidityPeriodControlContainerVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsValidityPeriodControlContainerVisible");
            NotifySharedRoleValidity = new global::System.ComponentModel.PropertyChangedEventArgs("NotifySharedRoleValidity");
            NotificationTextSharedRoleValidityChanged = new global::System.ComponentModel.PropertyChangedEventArgs("NotificationTextSharedRoleValidityChanged");
            // AreThereMoreThanOneValidityPeriod and IsExpanderButtonVisible are independent. Going
            // from 1 period to 2 flips the first flag, and the expander flag too if it depends on
            // it.
            AreThereMoreThanOneValidityPeriod = new global::System.ComponentModel.PropertyChangedEventArgs("AreThereMoreThanOneValidityPeriod");
            IsExpanderButtonVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsExpanderButtonVisible");
            // UnassignedText, ValidityPeriods, AreLocksDetailsVisible and UsersNames are separate.
            // AreLocksDetailsVisible differs from AreLocksDetailsExpanded above.
            UnassignedText = new global::System.ComponentModel.PropertyChangedEventArgs("UnassignedText");
            ValidityPeriods = new global::System.ComponentModel.PropertyChangedEventArgs("ValidityPeriods");
            AreLocksDetailsVisible = new global::System.ComponentModel.PropertyChangedEventArgs("AreLocksDetailsVisible");
            UsersNames = new global::System.ComponentModel.PropertyChangedEventArgs("UsersNames");
            // ValidityPeriodsCollectionView pairs with ValidityPeriods; a new collection needs the
            // view rebuilt and both names raised. TotalUsersText and IsSharedRole are separate
            // entries.
            ValidityPeriodsCollectionView = new global::System.ComponentModel.PropertyChangedEventArgs("ValidityPeriodsCollectionView");
            TotalUsersText = new global::System.ComponentModel.PropertyChangedEventArgs("TotalUsersText");
            IsSharedRole = new global::System.ComponentModel.PropertyChangedEventArgs("IsSharedRole");
            // UsersSnackbarActive, UsersEndlessSnackbarActive and UsersSnackbarMessageQueue are
            // independent. UsersSnackbarMessageQueue refers to an object, so a raise means the
            // queue object itself was replaced.
            UsersSnackbarActive = new global::System.ComponentModel.PropertyChangedEventArgs("UsersSnackbarActive");
            UsersEndlessSnackbarActive = new global::System.ComponentModel.PropertyChangedEventArgs("UsersEndlessSnackbarActive");
            UsersSnackbarMessageQueue = new global::System.ComponentModel.PropertyChangedEventArgs("UsersSnackbarMessageQueue");
            // ContextMenuItems, ContextMenu and ContextMenuBlockKeySubItems are separate. A new
            // item list refreshes the menu only if the menu's own property is raised too.
            ContextMenuItems = new global::System.ComponentModel.PropertyChangedEventArgs("ContextMenuItems");
            ContextMenu = new global::System.ComponentModel.PropertyChangedEventArgs("ContextMenu");
            ContextMenuBlockKeySubItems = new global::System.ComponentModel.PropertyChangedEventArgs("ContextMenuBlockKeySubItems");
            // SelectedUserId, WasBlocklistMenuItemsPopulated, BlockKeyMenuItem and
            // KeysForCurrentUser are independent. Selecting another user can change the keys
            // shown, which needs KeysForCurrentUser raised as well.
            SelectedUserId = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedUserId");
            WasBlocklistMenuItemsPopulated = new global::System.ComponentModel.PropertyChangedEventArgs("WasBlocklistMenuItemsPopulated");
            BlockKeyMenuItem = new global::System.ComponentModel.PropertyChangedEventArgs("BlockKeyMenuItem");
            KeysForCurrentUser = new global::System.ComponentModel.PropertyChangedEventArgs("KeysForCurrentUser");
            // UsersHeaderText, PremisesFilterSubTitle, IsSendInvitationEnabled,
            // IsSignupInvitationVisible and EmailInfoContent are separate entries.
            // EmailInfoContent differs from EmailInfoText earlier.
            UsersHeaderText = new global::System.ComponentModel.PropertyChangedEventArgs("UsersHeaderText");
            PremisesFilterSubTitle = new global::System.ComponentModel.PropertyChangedEventArgs("PremisesFilterSubTitle");
            IsSendInvitationEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("IsSendInvitationEnabled");
            IsSignupInvitationVisible = new global::System.ComponentModel.PropertyChangedEventArgs("IsSignupInvitationVisible");
            EmailInfoContent = new global::System.ComponentModel.PropertyChangedEventArgs("EmailInfoContent");
            // ActualFromDateTime and ActualToDateTime are separate from ValidFromDate,
            // ValidFromTime, ValidToDate and ValidToTime below. If the actual value combines a
            // date part with a time part, changing either part must also raise the combined name.
            ActualFromDateTime = new global::System.ComponentModel.PropertyChangedEventArgs("ActualFromDateTime");
            ActualToDateTime = new global::System.ComponentModel.PropertyChangedEventArgs("ActualToDateTime");
            // CanEditValidFromDate, CanEditValidToDate and IsEnded are independent. A period that
            // has ended may lock both dates, which takes a raise for each flag that changes.
            CanEditValidFromDate = new global::System.ComponentModel.PropertyChangedEventArgs("CanEditValidFromDate");
            CanEditValidToDate = new global::System.ComponentModel.PropertyChangedEventArgs("CanEditValidToDate");
            IsEnded = new global::System.ComponentModel.PropertyChangedEventArgs("IsEnded");
            ValidFromDate = new global::System.ComponentModel.PropertyChangedEventArgs("ValidFromDate");
            ValidFromTime = new global::System.ComponentModel.PropertyChangedEventArgs("ValidFromTime");
            ValidToDate = new global::System.ComponentModel.PropertyChangedEventArgs("ValidToDate");
            ValidToTime = new global::System.ComponentModel.PropertyChangedEventArgs("ValidToTime");
            // IsNew, CanBeRemoved and HasMultiplePeriods are separate. If removal is allowed only
            // when there is more than 1 period, going from 2 to 1 needs CanBeRemoved raised as
            // well.
            IsNew = new global::System.ComponentModel.PropertyChangedEventArgs("IsNew");
            CanBeRemoved = new global::System.ComponentModel.PropertyChangedEventArgs("CanBeRemoved");
            HasMultiplePeriods = new global::System.ComponentModel.PropertyChangedEventArgs("HasMultiplePeriods");
            // TimeZoneListItems and SelectedTimeZoneId are independent. A new list that no longer
            // contains the selected id needs the selection raised too.
            TimeZoneListItems = new global::System.ComponentModel.PropertyChangedEventArgs("TimeZoneListItems");
            SelectedTimeZoneId = new global::System.ComponentModel.PropertyChangedEventArgs("SelectedTimeZoneId");
            // The last statements add no special step. The constructor ends after them, and only
            // then does the runtime treat the class as initialized, so another thread waiting on
            // its first access goes on with every member already assigned.
            VersionInfo = new global::System.ComponentModel.PropertyChangedEventArgs("VersionInfo");
            DetailsVisible = new global::System.ComponentModel.PropertyChangedEventArgs("DetailsVisible");
            DetailsButtonText = new global::System.ComponentModel.PropertyChangedEventArgs("DetailsButtonText");
            DetailsButtonIconPath = new global::System.ComponentModel.PropertyChangedEventArgs("DetailsButtonIconPath");
            VersionInfoDetails = new global::System.ComponentModel.PropertyChangedEventArgs("VersionInfoDetails");
        }
    }
}
