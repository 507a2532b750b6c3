namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage
{
    /// <summary>
    /// Interaction logic for ManageProgrammingKeysPage.xaml
    /// </summary>
    public partial class ManageProgrammingKeysPage
    {
        public ManageProgrammingKeysPage()
        {
            // Loads the XAML layout; the ListControl field stays null until this runs.
            InitializeComponent();
        }
    }
}
