// ManageAdministratorRolesTabPages/VisiblePremisesInformation.cs

namespace dalbeNia.wpf.IxneZo.AdministratorRoles.Manage
{
    /// <summary>
    /// Holds a premises name and its type. Both start null and take any value without checks.
    /// </summary>
    public class VisiblePremisesInformation
    {
        private string _premisesName;
        public string PremisesName
        {
            get { return _premisesName; }
            set { _premisesName = value; }
        }

        private string _premisesType;
        public string PremisesType
        {
            get { return _premisesType; }
            set { _premisesType = value; }
        }
    }
}
