/*
 * A button control that opens a premises filter dialog, carries the selection from one opening to
 * the next and reports confirmed selections. Three dependency properties supply its label, the
 * dialog subtitle and a FilterPremisesButtonViewModel holding the query provider and the selection
 * command. The _viewModel field keeps the last dialog view model, so its selected ids seed the
 * next dialog and give the count shown on the button.
 */
using dalbeNia.wpf.IxneZo.Common.Windows;
using JaldaTra.Presentation;
using System;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

public partial class FilterPremisesButton : UserControl
{
    public FilterPremisesButton()
    {
        InitializeComponent();
    }

    // PremisesFilterImplementation Dependency Property
    public static readonly DependencyProperty PremisesFilterImplementationProperty =
        DependencyProperty.Register(
            nameof(PremisesFilterImplementation), typeof(FilterPremisesButtonViewModel), typeof(FilterPremisesButton));

    public string PremisesFilterButtonText
    {
        get => (string)GetValue(PremisesFilterButtonTextProperty);
        set => SetValue(PremisesFilterButtonTextProperty, value);
    }

    // PremisesFilterSubtitle Dependency Property
    public static readonly DependencyProperty PremisesFilterSubtitleProperty =
        DependencyProperty.Register(
            nameof(PremisesFilterSubtitle), typeof(string), typeof(FilterPremisesButton), new PropertyMetadata(null));

    public string PremisesFilterSubtitle
    {
        get => (string)GetValue(PremisesFilterSubtitleProperty);
        set => SetValue(PremisesFilterSubtitleProperty, value);
    }

    public FilterPremisesButtonViewModel PremisesFilterImplementation
    {
        get => (FilterPremisesButtonViewModel)GetValue(PremisesFilterImplementationProperty);
        set => SetValue(PremisesFilterImplementationProperty, value);
    }

    public static readonly DependencyProperty PremisesFilterButtonTextProperty =
        DependencyProperty.Register(
            nameof(PremisesFilterButtonText),
            typeof(string),
            typeof(FilterPremisesButton),
            new PropertyMetadata(null, OnPremisesFilterButtonTextChanged));

    private static void OnPremisesFilterButtonTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        
        if (d is FilterPremisesButton control)
        {
            // Before the first click _viewModel is null, so the count falls back to 0 and the
            // label shows without a count.
            control.OpenFilterPremisesButtonText.Text = control.GetButtonContent(control._viewModel?.CurrentlySelectedPremiseIds.Count ?? 0);
        }
    }

    private PremisesFilter _premisesFilter;

    private PremisesFilterViewModel _viewModel;

    private string GetButtonContent(int count)
    {
        // A count of zero or less gives the bare label; for example, "Premises" with 3 ids
        // selected becomes "Premises (3)".
        if (count <= 0)
        {
            return PremisesFilterButtonText;
        }

        return $"{PremisesFilterButtonText} ({count})";
    }

    private void OpenFilterPremisesButton_Click(object sender, RoutedEventArgs e)
    {
        _premisesFilter = new PremisesFilter();
        // Reusing the previous list makes the dialog reopen with the last selection; the first
        // click starts from an empty list.
        var selectedIds = _viewModel?.CurrentlySelectedPremiseIds ?? new();
        // PremisesFilterImplementation must be set before the first click, since its provider is
        // read here without a null check.
        _viewModel = new PremisesFilterViewModel(PremisesFilterImplementation.PremisesProvider)
        {
            CurrentlySelectedPremiseIds = selectedIds, SubTitle = PremisesFilterSubtitle
        };

        _premisesFilter.DataContext = _viewModel;
        var result = _premisesFilter.ShowDialog();
        if (result == true)
        {
           // The command runs only when the dialog returns true, and the null-conditional call
           // skips it when no command is set.
           PremisesFilterImplementation.PremisesSelectedCommand?.Execute(_viewModel.CurrentlySelectedPremiseIds);
        }

        // The label is refreshed whatever the dialog result, so it always reflects the count held
        // in _viewModel.
        OpenFilterPremisesButtonText.Text = GetButtonContent(_viewModel.CurrentlySelectedPremiseIds.Count);
    }
}
