/*
 * Code-behind for a WPF user control whose content comes from its XAML; the constructor only loads
 * that markup.
 */
namespace dalbeNia.wpf.IxneZo.Users.Private
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for UserEditPrivatePremiseItem.xaml
    /// </summary>
    internal partial class UserEditPrivatePremiseItem : UserControl
    {
        public UserEditPrivatePremiseItem()
        {
            this.InitializeComponent();
        }
    }
}
