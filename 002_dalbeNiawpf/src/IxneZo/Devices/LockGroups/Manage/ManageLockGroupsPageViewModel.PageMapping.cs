/*
 * Loads every lock group and all locks, turns each group into an editable wizard page whose lock
 * selector starts with that group's locks, and turns pages back into group records built from the
 * selected locks. InitializeListWizard must run first, because it fills Locks and the per-group
 * snapshot of originally linked locks that DataToView reads. If Locks is still null, pages get no
 * locks and ViewToData returns groups with an empty placement list. Deleting a page is refused,
 * with an info dialog, while it has programmed locks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using JaldaTra.Application.Locks;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Presentation;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage;

public partial class ManageLockGroupsPageViewModel
    : WizardListPageBase<
        ManageLockGroupPageViewModel,
        Document>
{
    private readonly ILockRepository _lockQueries;
    private readonly ILockGroupService _lockGroupQueries;
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IDebouncerFactory _debouncerFactory;

    [ObservableProperty]
    private List<LockWithDetails>? _locks;

    /// <summary>
    /// Keyed by group id. It is filled in InitializeListWizard and read only in DataToView for
    /// existing pages; new pages never have an entry.
    /// </summary>
    private readonly Dictionary<Guid, IReadOnlyList<LockPlacement>>
        _originalLockGroupLocks = [];

    public ManageLockGroupsPageViewModel(
        IViewModelLocator viewModelLocator,
        ILockRepository lockQueries,
        ILockGroupService lockGroupQueries,
        IDebouncerFactory debouncerFactory)
        : base(SharedStrings.LockGroups, true)
    {
        _lockQueries = lockQueries;
        _lockGroupQueries = lockGroupQueries;
        _viewModelLocator = viewModelLocator;
        _debouncerFactory = debouncerFactory;
        UserGuide = UserInterfaceConstants.LockGroupsWizardUserGuide;
    }

    /// <summary>
    /// Adds the locks to the selected list and removes the same locks from the available list, so
    /// each lock shows up in only one of the two lists.
    /// </summary>
    private static void InitializeLockSelectorViewModel(
        List<LockWithDetails> selectedLocks,
        ManageLockGroupPageViewModel currentPage)
    {
        currentPage.LockListSelectorControlViewModel.SelectedLockListViewModel.AddLocks(
            selectedLocks);
        currentPage.LockListSelectorControlViewModel.AvailableLockListViewModel.RemoveLocks(
            selectedLocks);
    }

    public override string GetPluralName()
        => SharedStrings.groups;

    public override string GetSingularName()
        => SharedStrings.group;

    /// <summary>
    /// Uses the page's own title unless it is null or empty. Otherwise it falls back to the
    /// new-group string, or to an empty string if that string is null.
    /// </summary>
    protected override string GetNewPageTitle(
        ManageLockGroupPageViewModel page)
        => page switch
           {
               { PageTitle: { } title } when !string.IsNullOrEmpty(title)
                   => title,
               ManageLockGroupPageViewModel => LockGroupsStrings.NewLockGroup ?? string.Empty,
           };

    protected override async Task<IList<Document>>
        InitializeListWizard()
    {
        var lockGroups =
            (await _lockGroupQueries.GetFirstLockGroup()).GetGroups();

        // Locks must be assigned before the loop below, because IsExistingLock dereferences it
        // with the null-forgiving operator.
        Locks = await _lockQueries.GetAllLocks();

        foreach (var lockGroup in lockGroups)
        {
            // Drops items whose id is not among the loaded locks, so both the snapshot and the
            // page see only known locks.
            lockGroup.GetItems().RemoveAll(x => !IsExistingLock(x));
            // The snapshot keeps locks linked to other groups but drops locks missing from Locks.
            // It is a copy, so the next line leaves it unchanged.
            _originalLockGroupLocks[lockGroup.Id] = lockGroup.GetItems().ToList();
            // After this, a group's items hold only locks not linked to another group. As a
            // result, DataToView preselects none of those other-group locks.
            lockGroup.GetItems().RemoveAll(x => x.GetLinkStatus() == LockGroupLinkStatus.LockInOtherLockGroup);
        }

        return lockGroups;
    }

    protected override ManageLockGroupPageViewModel DataToView(
        Document source,
        bool isNew)
    {
        var viewModel = new ManageLockGroupPageViewModel(
            _viewModelLocator,
            _debouncerFactory)
        {
            Name = source.Name,
            AutomationId = source.Name,
            LockGroupDescription = source.GetDescription()
        };

        if (Locks is not null)
        {
            viewModel.LockListSelectorControlViewModel
                .AvailableLockListViewModel.PopulateLocks(Locks);

            // Keeps the order and details from Locks. For example, with Locks A, B, C and group
            // items C, A, the selected list becomes A, C.
            InitializeLockSelectorViewModel(
                Locks
                    .Where(o => source.GetItems().Any(x => x.Id == o.Id))
                    .ToList(),
                viewModel);
        }

        // Only existing groups with a snapshot get their original link state. That state is what
        // the page uses to compute its lock programming state.
        if (!isNew)
        {
            if (_originalLockGroupLocks.TryGetValue(
                    source.Id,
                    out var linkedLocks))
            {
                viewModel.SetOriginallyLinkedLockIds(linkedLocks);
                viewModel.UpdateLockListProgrammingState();
            }
        }

        return viewModel;
    }

    protected override async Task<bool> IsPageDeletable(Guid pageId)
    {
        var page = Pages.FirstOrDefault(p => p.PageId == pageId);

        // An id with no matching page is treated as deletable.
        if (page is null)
        {
            return true;
        }

        if (page.HasProgrammedLocks)
        {
            await GenericDialogHandler.ShowFormattedInfoDialog(
                LockGroupsStrings.DeleteLockGroupDialogTitle,
                string.Format(
                    LockGroupsStrings.DeleteLockGroupHasProgrammedLocksDescription,
                    page.PageTitle),
                UserInterfaceConstants.WizardDialog);

            return false;
        }

        return true;
    }

    /// <summary>
    /// Empty seed data is used to create a new lock group.
    /// </summary>
    protected override Document EmptySeedData() =>
        new Document(
            Guid.NewGuid(),
            string.Empty,
            string.Empty,
            new List<LockPlacement>(),
            0);

    protected override Document ViewToData(
        ManageLockGroupPageViewModel view)
    {
        if (Locks is null)
        {
            return new Document(
                view.PageId,
                view.PageTitle,
                view.LockGroupDescription,
                new List<LockPlacement>(),
                0);
        }

        var selectedLocks = view
            .LockListSelectorControlViewModel.SelectedLockListViewModel.Locks
            .Select(x =>
             {
                 // Single throws if a selected lock's id is missing from Locks or appears there
                 // more than once.
                 var lockWithDetails = Locks.Single(o => o.Id == x.Lock.Id);

                 return new LockPlacement(
                     x.Lock.Id,
                     lockWithDetails.PlacementCode ?? string.Empty,
                     lockWithDetails.Name,
                     true);
             })
            .ToList();

        // The last argument is the number of selected locks, so three selected locks give 3. The
        // null-Locks case and EmptySeedData pass 0.
        return new Document(
            view.PageId,
            view.PageTitle,
            view.LockGroupDescription,
            selectedLocks,
            selectedLocks.Count);
    }

    /// <summary>
    /// Scans all of Locks on each call, so the loop above costs one scan per group item.
    /// </summary>
    private bool IsExistingLock(LockPlacement x)
        => Locks!.Select(y => y.Id).Contains(x.Id);
}
