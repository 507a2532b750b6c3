/*
 * Backs a paging bar user control whose commands, button states, page-size selection, label and
 * tooltip texts are all dependency properties, so a hosting view can set or bind them. The control
 * holds no paging logic of its own: previous and next actions are delegated to whatever async
 * commands are supplied. Page-size changes flow one way out. Any change to SelectedPageSize, by
 * code or binding, reaches the static callback, which re-raises it as the SelectedPageSizeChanged
 * event carrying the new size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Input;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

internal partial class TokenizedPaginatorControl : UserControl
{
    /// <summary>
    /// Typed as IAsyncRelayCommand, so only async relay commands can be assigned; null by default,
    /// meaning no command is attached until the host sets one.
    /// </summary>
    public static readonly DependencyProperty NextPageCommandProperty =
        DependencyProperty.Register(nameof(NextPageCommand), typeof(IAsyncRelayCommand),
            typeof(TokenizedPaginatorControl), new PropertyMetadata(null));

    public static readonly DependencyProperty PreviousPageCommandProperty =
        DependencyProperty.Register(nameof(PreviousPageCommand), typeof(IAsyncRelayCommand),
            typeof(TokenizedPaginatorControl), new PropertyMetadata(null));

    /// <summary>
    /// Both enable flags default to true, so the buttons begin enabled unless the host sets or
    /// binds them to false.
    /// </summary>
    public static readonly DependencyProperty IsNextButtonEnabledProperty =
        DependencyProperty.Register(nameof(IsNextButtonEnabled), typeof(bool),
            typeof(TokenizedPaginatorControl), new PropertyMetadata(true));

    public static readonly DependencyProperty IsPreviousButtonEnabledProperty =
        DependencyProperty.Register(nameof(IsPreviousButtonEnabled), typeof(bool),
            typeof(TokenizedPaginatorControl), new PropertyMetadata(true));

    /// <summary>
    /// Starts at 0 with no event raised; WPF runs the callback only when the stored value actually
    /// changes, so setting 25 twice raises SelectedPageSizeChanged once.
    /// </summary>
    public static readonly DependencyProperty SelectedPageSizeProperty =
        DependencyProperty.Register(nameof(SelectedPageSize), typeof(int),
            typeof(TokenizedPaginatorControl),
            new PropertyMetadata(0, OnSelectedPageSizeChanged));

    public static readonly DependencyProperty ComboBoxLabelProperty =
        DependencyProperty.Register(nameof(ComboBoxLabel), typeof(string),
            typeof(TokenizedPaginatorControl), new PropertyMetadata(null));

    public static readonly DependencyProperty NextButtonToolTipProperty =
        DependencyProperty.Register(nameof(NextButtonToolTip), typeof(string),
            typeof(TokenizedPaginatorControl), new PropertyMetadata(null));

    public static readonly DependencyProperty PreviousButtonToolTipProperty =
        DependencyProperty.Register(nameof(PreviousButtonToolTip), typeof(string),
            typeof(TokenizedPaginatorControl), new PropertyMetadata(null));

    public TokenizedPaginatorControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The sender is the control itself and the argument is the new page size, taken from the
    /// change notification.
    /// </summary>
    public event EventHandler<int> SelectedPageSizeChanged;

    public string ComboBoxLabel
    {
        get => (string)GetValue(ComboBoxLabelProperty);
        set => SetValue(ComboBoxLabelProperty, value);
    }

    public string NextButtonToolTip
    {
        get => (string)GetValue(NextButtonToolTipProperty);
        set => SetValue(NextButtonToolTipProperty, value);
    }

    public string PreviousButtonToolTip
    {
        get => (string)GetValue(PreviousButtonToolTipProperty);
        set => SetValue(PreviousButtonToolTipProperty, value);
    }

    public int SelectedPageSize
    {
        get => (int)GetValue(SelectedPageSizeProperty);
        set => SetValue(SelectedPageSizeProperty, value);
    }


    /// <summary>
    /// Gets or sets if the next button is enabled
    /// </summary>
    public bool IsNextButtonEnabled
    {
        get => (bool)GetValue(IsNextButtonEnabledProperty);
        set => SetValue(IsNextButtonEnabledProperty, value);
    }

    /// <summary>
    /// Gets or sets if the previous button is enabled
    /// </summary>
    public bool IsPreviousButtonEnabled
    {
        get => (bool)GetValue(IsPreviousButtonEnabledProperty);
        set => SetValue(IsPreviousButtonEnabledProperty, value);
    }

    public IAsyncRelayCommand PreviousPageCommand
    {
        get => (IAsyncRelayCommand)GetValue(PreviousPageCommandProperty);
        set => SetValue(PreviousPageCommandProperty, value);
    }

    public IAsyncRelayCommand NextPageCommand
    {
        get => (IAsyncRelayCommand)GetValue(NextPageCommandProperty);
        set => SetValue(NextPageCommandProperty, value);
    }

    /// <summary>
    /// Must be static to be passed to PropertyMetadata, so the instance comes from d; e.NewValue is
    /// the boxed int just stored, so changing 10 to 50 hands 50 to handlers.
    /// </summary>
    private static void OnSelectedPageSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is TokenizedPaginatorControl control)
        {
            // Invoca il custom event 'SelectedPageSizeChanged'
            control.SelectedPageSizeChanged?.Invoke(d, (int)e.NewValue);
        }
    }
    
}
