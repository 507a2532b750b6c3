namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups {
    
    
    /// <summary>
    /// ManageBlocklistGroupsPage
    /// </summary>
    public partial class ManageBlocklistGroupsPage : global::System.Windows.Controls.UserControl {
        
        public ManageBlocklistGroupsPage() {
            InitializeComponent();
        }
    }
}
