/*
 * Abstract base view-model for one page of a wizard list control, holding observable state that a
 * list item and its command popup can bind to. Flags and labels choose which popup commands and
 * icons show, while the page title drives the automation id and falls back to a stored original
 * title when cleared. Derived pages supply the primary-label update and may replace the default
 * subtitle and cloning.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using System.Windows.Controls;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.Collections;
using dalbeNia.wpf.IxneZo;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace dalbeNia.wpf.Controls.Wizard.ListControl
{
    public abstract partial class ListControlPageViewModelBase : ObservableValidatorBase, IListControlPage, ICloneable
    {
        /// <summary>
        /// Fallback title restored whenever PageTitle is set to null or empty, so it should be
        /// assigned before a title can be cleared.
        /// </summary>
        public string OriginalPageTitle { get; set => field = value; } = string.Empty;

        public abstract void UpdatePrimaryLabel(string label);

        public Guid PageId { get; set; }

        /// <summary>
        /// The popup is open and displays a list of control commands.
        /// </summary>
        [ObservableProperty]
        public partial bool IsPopupOpen { get; set; }

        /// <summary>
        /// Duplicate and delete commands are shown by default, rename is hidden unless a page
        /// enables it.
        /// </summary>
        [ObservableProperty] public partial bool IsDuplicatePageCommandVisible { get; set; } = true;

        [ObservableProperty]
        public partial bool IsRenameCommandVisible { get; set; }

        [ObservableProperty]
        public partial bool IsDeleteCommandVisible { get; set; } = true;

        [ObservableProperty]
        public partial string DeleteCommandLabel { get; set; } =
            CommonStrings.Delete;

        /// <summary>
        /// Default icon is a pack URI pointing at an SVG resource in the application assembly.
        /// </summary>
        [ObservableProperty]
        public partial string DeleteCommandIcon { get; set; } =
            "pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/remove.svg";

        [ObservableProperty]
        public partial bool IsIconsVisibleInPopup { get; set; } = true;

        /// <summary>
        /// This needs to be here, because the list control and its pages
        /// are singleton.
        /// </summary>
        [NotifyPropertyChangedFor(nameof(AutomationId))]
        [ObservableProperty] public partial string PageTitle { get; set; } = string.Empty;

        /// <summary>
        /// Description of the list item for accessibility.
        /// </summary>
        [ObservableProperty]
        public partial string? Description { get; set; }

        [ObservableProperty] public partial string? AutomationId { get; set; }

        [ObservableProperty]
        public partial string? Icon { get; set; }

        [ObservableProperty]
        public partial bool IsPinnedPage { get; set; }

        [ObservableProperty]
        public partial bool ShowWarningDescription { get; set; }

        /// <summary>
        /// Setting PageTitle to "" with OriginalPageTitle "Intro" reassigns "Intro", which re-runs
        /// this handler once; AutomationId then reads the restored title. If OriginalPageTitle is
        /// also empty, the generated setter sees no change and does not re-enter.
        /// </summary>
        partial void OnPageTitleChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                PageTitle = OriginalPageTitle;
            }

            AutomationId = PageTitle;
        }

        /// <summary>
        /// Pages without their own subtitle return an empty string.
        /// </summary>
        public virtual string GetDefaultSubtitle() => string.Empty;

        /// <summary>
        /// Cloning throws unless a derived page overrides it.
        /// </summary>
        public virtual object Clone() =>
            throw new NotImplementedException("No default implementation");
    }
}
