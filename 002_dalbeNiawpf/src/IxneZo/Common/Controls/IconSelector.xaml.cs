/*
 * A user control whose code-behind only declares four bindable dependency properties (a header
 * string, a list of icon button view models, the selected icon and a command that takes an icon)
 * and loads its XAML. There is no logic here beyond InitializeComponent, so what happens when an
 * icon is chosen depends entirely on what the owner binds to SelectIconCommand and SelectedIcon.
 */
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Shared.Premises;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls
{
    /// <summary>
    /// Interaction logic for IconSelector.xaml
    /// </summary>
    internal partial class IconSelector : UserControl
    {
        /// <summary>
        /// Defaults to null, so nothing runs on selection until the owner binds a command.
        /// </summary>
        public static readonly DependencyProperty SelectIconCommandProperty =
            DependencyProperty.Register(
                nameof(SelectIconCommand),
                typeof(RelayCommand<PremiseIcon>),
                typeof(IconSelector),
                new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedIconProperty =
            DependencyProperty.Register(
                nameof(SelectedIcon),
                typeof(PremiseIcon),
                typeof(IconSelector),
                new PropertyMetadata(default(PremiseIcon)));

        /// <summary>
        /// Registered without metadata, so the default is null and the IconButtons getter returns
        /// null until a list is assigned or bound.
        /// </summary>
        public static readonly DependencyProperty IconButtonsProperty =
            DependencyProperty.Register(
                nameof(IconButtons),
                typeof(List<IconButtonViewModel>),
                typeof(IconSelector));

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(
                nameof(Header),
                typeof(string),
                typeof(IconSelector),
                new PropertyMetadata(null));

        public string Header
        {
            // The property is registered as string, so the as-cast only yields null when nothing
            // has been set.
            get => GetValue(HeaderProperty) as string;
            set => SetValue(HeaderProperty, value);
        }

        public IconSelector()
        {
            InitializeComponent();
        }

        public List<IconButtonViewModel> IconButtons
        {
            get => (List<IconButtonViewModel>)GetValue(IconButtonsProperty);
            set => SetValue(IconButtonsProperty, value);
        }

        public PremiseIcon SelectedIcon
        {
            get => (PremiseIcon)GetValue(SelectedIconProperty);
            set => SetValue(SelectedIconProperty, value);
        }

        public RelayCommand<PremiseIcon> SelectIconCommand
        {
            get => (RelayCommand<PremiseIcon>)GetValue(SelectIconCommandProperty);
            set => SetValue(SelectIconCommandProperty, value);
        }
    }
}
