/*
 * Holds a header string, a link text string and a clear command as dependency properties for the
 * control's XAML to bind to; the code-behind adds no logic beyond loading that XAML.
 */
using CommunityToolkit.Mvvm.Input;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls
{
    /// <summary>
    /// Interaction logic for ClearSearchCriteria.xaml
    /// </summary>
    internal partial class ClearSearchCriteria : UserControl
    {
        /// <summary>
        /// Typed as the toolkit's RelayCommand rather than ICommand, so only that class or its
        /// subclasses can be assigned, not generic or async relay commands.
        /// </summary>
        public static readonly DependencyProperty ClearCommandProperty = DependencyProperty.Register(nameof(ClearCommand), typeof(RelayCommand), typeof(ClearSearchCriteria), new PropertyMetadata(null));
        /// <summary>
        /// All three properties default to null until they are set or bound.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(nameof(Header), typeof(string), typeof(ClearSearchCriteria), new PropertyMetadata(null));
        public static readonly DependencyProperty ClearSearchLinkTextProperty = DependencyProperty.Register(nameof(ClearSearchLinkText), typeof(string), typeof(ClearSearchCriteria), new PropertyMetadata(null));

        public string Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public RelayCommand ClearCommand
        {
            get => (RelayCommand)GetValue(ClearCommandProperty);
            set => SetValue(ClearCommandProperty, value);
        }

        public string ClearSearchLinkText
        {
            get => (string)GetValue(ClearSearchLinkTextProperty);
            set => SetValue(ClearSearchLinkTextProperty, value);
        }

        public ClearSearchCriteria()
        {
            InitializeComponent();
        }
    }
}
