/*
 * Decides whether locks can be programmed by combining two blocking conditions: a missing
 * programming-key driver and the absence of any blocklist. The driver flag is read once in the
 * constructor and cleared when the messenger delivers a drivers-detected message. The blocklist
 * flag is set only by Initialize, so it stays false until that method has been awaited. Both flags
 * refresh the computed CanProgramLocks, and Dispose removes the messenger registration.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Domain.Blocklists;
using JaldaTra.Domain.Blocklists.Get;
using JaldaTra.Application.Services;
using JaldaTra.Presentation;
using JaldaTra.Shared.Messages;
using System.Diagnostics.CodeAnalysis;
using WebHelper = dalbeNia.wpf.Common.WebHelper;

namespace dalbeNia.wpf.IxneZo.Devices.Program
{
    public partial class ProgramLocksWizardViewModel : IxneZoWizardViewModelBase<ProgramLocksRoute>, IDisposable
    {
        private readonly IBlocklistsProvider _blocklistsProvider;
        private readonly IMessenger _messenger;
        private readonly IDriverHelper _driverHelper;

        /// <summary>
        /// The generated setter also raises a change for CanProgramLocks, so bindings re-read the
        /// computed property whenever this flag changes.
        /// </summary>
        [NotifyPropertyChangedFor(nameof(CanProgramLocks))]
        [ObservableProperty]
        private bool _isProgrammingKeyDriverMissing;

        [NotifyPropertyChangedFor(nameof(CanProgramLocks))]
        [ObservableProperty]
        private bool _blockingGroupsNotDefined;

        public ProgramLocksWizardViewModel(
            IViewModelLocator viewModelLocator,
            IBlocklistsProvider blocklistsProvider, 
            IMessenger messenger,
            IDriverHelper driverHelper) : base(viewModelLocator)
        {
            _blocklistsProvider = blocklistsProvider;
            _messenger = messenger;
            _driverHelper = driverHelper;

            // The helper reports presence, so its result is inverted to hold the missing state.
            IsProgrammingKeyDriverMissing = !_driverHelper.IsMiniLinkProgrammingKeyDriverInstalled();

            // The handler ignores both the recipient and the message content; the registration
            // stays in place until Dispose unregisters it.
            _messenger.Register<ProgrammingKeyDriversDetectedMessage>(this,
                (_, _) => OnProgrammingKeyDriversDetected());

            UserGuide = UserInterfaceConstants.ProgramDevicesWizardUserGuide;
        }

        /// <summary>
        /// Built once per instance: the highlighted right name sits between two plain-text parts,
        /// and the trailing spaces separate the pieces.
        /// </summary>
        private readonly IReadOnlyList<StyledInlineItem> _blockingGroupsNotDefinedContent = TextBuilder
                .Create()
                .AddPlainText(ProgramLocksStrings.BlocklistGroupNotDefined_Part1 + " ")
                .AddHighlight(UserRightStrings.ManageKeyBlockingGroups + " ")
                .AddPlainText(ProgramLocksStrings.BlocklistGroupNotDefined_Part2).ToReadOnlyList();

        public IReadOnlyList<StyledInlineItem> BlockingGroupsNotDefinedContent
        {
            get
            {
                return _blockingGroupsNotDefinedContent;
            }
        }

        public bool CanProgramLocks
        {
            get
            {
                // True only when both blocking flags are false; for example, an installed driver
                // with no blocklists still gives false.
                return !IsProgrammingKeyDriverMissing && !BlockingGroupsNotDefined;
            }
        }

        public async Task Initialize()
        {
            // Check if block lists are defined
            var blocklists = await _blocklistsProvider.GetBlocklists(
                new BlocklistQueryParameters
                {
                    PageSize = 1
                }
            );

            // The flag is only ever set to true here and never reset, so a later call that finds
            // blocklists leaves it unchanged.
            if (blocklists.TotalCount == 0)
            {
                BlockingGroupsNotDefined = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The messenger registration is removed only on the disposing path.
                _messenger.Unregister<ProgrammingKeyDriversDetectedMessage>(this);
            }
        }

        private void OnProgrammingKeyDriversDetected()
        {
            // Records the drivers as present in the helper before marking them present here.
            _driverHelper.PairMiniLinkProgrammingKeyDriver();

            // Clearing the flag also raises a change for CanProgramLocks through the attribute.
            IsProgrammingKeyDriverMissing = false;
        }

        /// <summary>
        /// The attribute generates a bindable ShowProgrammingKeyDriverInstructionsCommand that
        /// wraps this method.
        /// </summary>
        [RelayCommand]
        private void ShowProgrammingKeyDriverInstructions()
        {
            WebHelper.OpenUrl(UserInterfaceConstants.ProgrammingKeyDriverInstallation);
        }
    }
}
