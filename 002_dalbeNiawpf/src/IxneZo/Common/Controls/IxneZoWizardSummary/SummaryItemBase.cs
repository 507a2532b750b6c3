/*
 * Holds the bindable state of one wizard summary entry: text, icons, styled content, flags and an
 * optional error report. Each [ObservableProperty] field makes the CommunityToolkit source
 * generator add a public property that raises change notifications, which is why the class is
 * partial. Child entries in Items let summaries nest into a tree.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Application.Services;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.Tags;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardSummary;


public partial class SummaryItemBase : ObservableValidatorBase, IWizardSummaryItem
{
    /// <summary>
    /// Each instance gets its own new Guid, so entries with identical content still have distinct
    /// ids.
    /// </summary>
    [ObservableProperty]
    private Guid _id = Guid.NewGuid();

    [ObservableProperty]
    private string _iconAfterText;

    [ObservableProperty]
    private string _iconAfterTextFillBrush;

    [ObservableProperty]
    private string _iconBeforeText;

    [ObservableProperty]
    private string _iconBeforeTextFillBrush;

    [ObservableProperty]
    private bool _isExpanded;

    /// <summary>
    /// Defaults to an empty list rather than null, as PostExpanderStyledContent does.
    /// </summary>
    [ObservableProperty]
    private IReadOnlyList<StyledInlineItem> _styledContent = [];

    [ObservableProperty]
    private bool _isTopLevelHeader;

    /// <summary>
    /// Holding children as IWizardSummaryItem lets an entry nest others to any depth;
    /// ObservableCollection also signals additions and removals.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<IWizardSummaryItem> _items = [];

    [ObservableProperty]
    private bool _showBulletDecoration;
    
    /// <summary>
    /// Of the boolean flags here, only this one defaults to true.
    /// </summary>
    [ObservableProperty]
    private bool _showHideButton = true;

    [ObservableProperty]
    private bool _showTechnicalDetailsButton;

    [ObservableProperty]
    private DataTemplate _summaryItemTemplate;

    [ObservableProperty]
    private ErrorReport _taskResult;

    [ObservableProperty]
    private string _title;
    
    [ObservableProperty]
    private bool _isDivider;

    [ObservableProperty]
    private bool _isInfoNote;
    
    [ObservableProperty]
    private IReadOnlyList<StyledInlineItem> _postExpanderStyledContent = [];
    
    [ObservableProperty]
    private Tag _postExpanderErrorTag;
}
