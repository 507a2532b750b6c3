/*
 * A WPF user control that exposes two bool dependency properties, which parent XAML can set or
 * bind; its code-behind holds no other logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector
{
    /// <summary>
    /// Interaction logic for LockListSelectorControl.xaml
    /// </summary>
    internal partial class LockListSelectorControl : UserControl
    {
        public LockListSelectorControl()
        {
            // Loads the control's compiled XAML, which must happen before any named element in it
            // is used.
            InitializeComponent();
        }

        /// <summary>
        /// Registered without metadata, so the default is false and no change callback runs.
        /// </summary>
        public static readonly DependencyProperty ShowLockGroupSelectorProperty =
            DependencyProperty.Register(
                nameof(ShowLockGroupSelector),
                typeof(bool),
                typeof(LockListSelectorControl));

        public bool ShowLockGroupSelector
        {
            // Reads through the dependency property system, so values set by bindings or styles
            // are returned.
            get => (bool)GetValue(ShowLockGroupSelectorProperty);
            set => SetValue(ShowLockGroupSelectorProperty, value);
        }

        /// <summary>
        /// Also defaults to false, since no metadata is given.
        /// </summary>
        public static readonly DependencyProperty ShowAddToBlocklistGroupButtonProperty =
            DependencyProperty.Register(
                nameof(ShowAddToBlocklistGroupButton),
                typeof(bool),
                typeof(LockListSelectorControl));

        public bool ShowAddToBlocklistGroupButton
        {
            get => (bool)GetValue(ShowAddToBlocklistGroupButtonProperty);
            set => SetValue(ShowAddToBlocklistGroupButtonProperty, value);
        }
    }
}
