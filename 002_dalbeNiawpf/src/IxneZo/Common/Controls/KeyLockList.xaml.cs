/*
 * A user control with no code-behind logic beyond loading its XAML.
 */
using Autofac;
using Autofac.Core;
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Application.IxneZo.Sites;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls
{
    /// <summary>
    /// Interaction logic for KeyLockList.xaml
    /// </summary>
    internal partial class KeyLockList : UserControl
    {
        public KeyLockList()
        {
            InitializeComponent();
        }
    }
}
