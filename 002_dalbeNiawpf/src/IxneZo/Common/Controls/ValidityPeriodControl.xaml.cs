/*
 * Hosts a validity-period editor whose add, remove and change commands, button visibility flags
 * and role id are supplied by bindings through dependency properties. Date and time picker changes
 * are forwarded as a call to ValidityPeriodChangedCommand with RoleId as the parameter, so one
 * shared command on the owner can tell which role's period was edited. Left mouse presses on the
 * time picker are marked handled so they go no further up the element tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

/// <summary>
///     Interaction logic for ValidityPeriodControl.xaml
/// </summary>
internal partial class ValidityPeriodControl : UserControl
{
    public static readonly DependencyProperty RemoveValidityPeriodCommandProperty;

    public static readonly DependencyProperty AddValidityPeriodCommandProperty;

    public static readonly DependencyProperty IsRemoveButtonVisibleProperty;

    public static readonly DependencyProperty IsAddButtonVisibleProperty;

    public static readonly DependencyProperty ValidityPeriodChangedCommandProperty;

    public static readonly DependencyProperty RoleIdProperty;

    /// <summary>
    /// Registers every dependency property once for the type with this control as owner; the
    /// command properties get no default value, so they are null until bound.
    /// </summary>
    static ValidityPeriodControl()
    {
        RemoveValidityPeriodCommandProperty = DependencyProperty.Register(nameof(RemoveValidityPeriodCommand),
            typeof(ICommand), typeof(ValidityPeriodControl), new PropertyMetadata());

        AddValidityPeriodCommandProperty = DependencyProperty.Register(nameof(AddValidityPeriodCommand),
            typeof(ICommand), typeof(ValidityPeriodControl), new PropertyMetadata());

        // With empty metadata the bool takes its type default, so the remove and add flags are
        // false until set.
        IsRemoveButtonVisibleProperty = DependencyProperty.Register(nameof(IsRemoveButtonVisible), typeof(bool),
            typeof(ValidityPeriodControl), new PropertyMetadata());

        IsAddButtonVisibleProperty = DependencyProperty.Register(nameof(IsAddButtonVisible), typeof(bool),
            typeof(ValidityPeriodControl), new PropertyMetadata());

        ValidityPeriodChangedCommandProperty = DependencyProperty.Register(nameof(ValidityPeriodChangedCommand),
            typeof(ICommand), typeof(ValidityPeriodControl), new PropertyMetadata());

        // RoleId defaults to Guid.Empty, which is what the change command receives if no role is
        // bound.
        RoleIdProperty = DependencyProperty.Register(nameof(RoleId),
            typeof(Guid), typeof(ValidityPeriodControl), new PropertyMetadata(Guid.Empty));
    }

    public ValidityPeriodControl()
    {
        InitializeComponent();
    }

    public Guid RoleId
    {
        get => (Guid)GetValue(RoleIdProperty);
        set => SetValue(RoleIdProperty, value);
    }

    public ICommand? ValidityPeriodChangedCommand
    {
        get => (ICommand)GetValue(ValidityPeriodChangedCommandProperty);
        set => SetValue(ValidityPeriodChangedCommandProperty, value);
    }

    public ICommand RemoveValidityPeriodCommand
    {
        get => (ICommand)GetValue(RemoveValidityPeriodCommandProperty);
        set => SetValue(RemoveValidityPeriodCommandProperty, value);
    }

    public ICommand AddValidityPeriodCommand
    {
        get => (ICommand)GetValue(AddValidityPeriodCommandProperty);
        set => SetValue(AddValidityPeriodCommandProperty, value);
    }

    public bool IsRemoveButtonVisible
    {
        get => (bool)GetValue(IsRemoveButtonVisibleProperty);
        set => SetValue(IsRemoveButtonVisibleProperty, value);
    }

    public bool IsAddButtonVisible
    {
        get => (bool)GetValue(IsAddButtonVisibleProperty);
        set => SetValue(IsAddButtonVisibleProperty, value);
    }

    /// <summary>
    /// Neither change handler passes the new date or time, so the receiver gets only RoleId, not
    /// the new value.
    /// </summary>
    private void DatePicker_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
    {
        ValidityPeriodChangedCommand?.Execute(RoleId);
    }

    private void TimePicker_OnSelectedTimeChanged(object sender, RoutedPropertyChangedEventArgs<DateTime?> e)
    {
        ValidityPeriodChangedCommand?.Execute(RoleId);
    }

    private void TimePicker_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Setting Handled stops ordinary handlers on ancestor elements from receiving this press.
        e.Handled = true;
    }
}
