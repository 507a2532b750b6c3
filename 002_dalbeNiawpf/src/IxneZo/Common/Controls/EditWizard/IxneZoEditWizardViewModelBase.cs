/*
 * Base view model for multi-page edit wizards. It keeps the pages in Tabs, tracks the shown page
 * in CurrentTab, and holds command slots that subclasses fill. Moving to another page first
 * validates the page being left, and the move is cancelled if validation fails. An accepted move
 * calls the subclass's TabChanged. The three button-visibility flags depend on whether the current
 * page is the summary page and on IsFinished, so the setters of both raise change notifications
 * for them.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Common.Controls.EditWizard;

public abstract class IxneZoEditWizardViewModelBase : ObservableValidatorBase
{
    private ICommand? _abortCommand;
    private ICloseable? _closeable;
    private IxneZoWizardPageBase? _currentTab;
    private ICommand? _doWorkCommand;
    private ICommand? _finishWizardCommand;
    private bool _isFinished;
    private ICommand? _startCommand;
    private ICommand? _toChangeSummaryCommand;

    private ObservableCollection<IxneZoWizardPageBase> _tabs = new();

    protected IxneZoEditWizardViewModelBase()
    {
    }

    public ICommand? AbortCommand
    {
        get => _abortCommand;
        set
        {
            if (Equals(value, _abortCommand)) return;
            _abortCommand = value;
            OnPropertyChanged();
        }
    }

    public ICloseable? Closeable
    {
        get => _closeable;
        set
        {
            if (Equals(value, _closeable)) return;
            _closeable = value;
            OnPropertyChanged();
        }
    }

    public IxneZoWizardPageBase? CurrentTab
    {
        get { return _currentTab; }
        // When a page is already shown, it must pass ValidateAll(true, false). If it fails, the
        // new value is dropped with no notification, so the old page stays current. The first
        // assignment, made while the current page is null, skips both validation and TabChanged.
        set
        {
            if (_currentTab != null)
            {
                if (!_currentTab.ValidateAll(true, false)) return;
                _currentTab = value;
                // TabChanged returns a Task that is not awaited here, so the notifications below
                // are raised before that Task completes.
                TabChanged();
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsGoToSummaryButtonVisible));
                OnPropertyChanged(nameof(IsDoWorkButtonVisible));
            }
            else
            {
                _currentTab = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsGoToSummaryButtonVisible));
                OnPropertyChanged(nameof(IsDoWorkButtonVisible));
            }
        }
    }

    public ICommand? DoWorkCommand
    {
        get { return _doWorkCommand; }
        set
        {
            if (Equals(value, _doWorkCommand)) return;
            _doWorkCommand = value;
            OnPropertyChanged();
        }
    }

    public ICommand? FinishWizardCommand
    {
        get => _finishWizardCommand;
        set
        {
            if (Equals(value, _finishWizardCommand)) return;
            _finishWizardCommand = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Example: with the summary page shown and IsFinished false, DoWork is visible and GoToSummary
    /// is hidden. Once IsFinished is true, both are hidden and only Finish is visible.
    /// </summary>
    public bool IsDoWorkButtonVisible => CurrentTab is IxneZoSummaryPageViewModel && !IsFinishWizardButtonVisible;

    public bool IsFinishWizardButtonVisible => IsFinished;

    public bool IsGoToSummaryButtonVisible => CurrentTab is not IxneZoSummaryPageViewModel &&
                                              !IsFinishWizardButtonVisible;

    public ICommand? StartCommand
    {
        get { return _startCommand; }
        set
        {
            if (Equals(value, _startCommand)) return;
            _startCommand = value;
            OnPropertyChanged();
        }
    }

    public ObservableCollection<IxneZoWizardPageBase> Tabs
    {
        get { return _tabs; }
        set
        {
            if (Equals(value, _tabs)) return;
            _tabs = value;
            OnPropertyChanged();
        }
    }

    public ICommand? ToChangeSummaryCommand
    {
        get { return _toChangeSummaryCommand; }
        set
        {
            if (Equals(value, _toChangeSummaryCommand)) return;
            _toChangeSummaryCommand = value;
            OnPropertyChanged();
        }
    }

    protected bool IsFinished
    {
        get { return _isFinished; }
        set
        {
            // This setter has no equality check, so every assignment raises the three derived
            // visibility flags, because they all depend on this value.
            _isFinished = value;
            OnPropertyChanged(nameof(IsDoWorkButtonVisible));
            OnPropertyChanged(nameof(IsFinishWizardButtonVisible));
            OnPropertyChanged(nameof(IsGoToSummaryButtonVisible));
        }
    }

    public abstract event EventHandler? WizardFinished;

    public abstract Task TabChanged();
}
