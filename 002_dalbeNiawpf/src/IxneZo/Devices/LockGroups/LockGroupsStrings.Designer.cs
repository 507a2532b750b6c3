using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [DebuggerNonUserCode]
    public class LockGroupsStrings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal LockGroupsStrings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("dalbeNia.wpf.IxneZo.Devices.LockGroups.LockGroupsStrings", typeof(LockGroupsStrings).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string DeleteLockGroupDialogTitle
        {
            get
            {
                return ResourceManager.GetString("DeleteLockGroupDialogTitle", resourceCulture);
            }
        }

        public static string DeleteLockGroupHasProgrammedLocksDescription
        {
            get
            {
                return ResourceManager.GetString("DeleteLockGroupHasProgrammedLocksDescription", resourceCulture);
            }
        }

        public static string LockGroupNameRequired
        {
            get
            {
                return ResourceManager.GetString("LockGroupNameRequired", resourceCulture);
            }
        }

        public static string LocksCount
        {
            get
            {
                return ResourceManager.GetString("LocksCount", resourceCulture);
            }
        }

        public static string ManageLockGroups
        {
            get
            {
                return ResourceManager.GetString("ManageLockGroups", resourceCulture);
            }
        }

        public static string ManageLockGroupsProgrammingInfoNote
        {
            get
            {
                return ResourceManager.GetString("ManageLockGroupsProgrammingInfoNote", resourceCulture);
            }
        }

        public static string ManageLockGroupsWizard_Description
        {
            get
            {
                return ResourceManager.GetString("ManageLockGroupsWizard_Description", resourceCulture);
            }
        }

        public static string NewLockGroup
        {
            get
            {
                return ResourceManager.GetString("NewLockGroup", resourceCulture);
            }
        }

        public static string PendingProgrammingPluralTooltip
        {
            get
            {
                return ResourceManager.GetString("PendingProgrammingPluralTooltip", resourceCulture);
            }
        }

        public static string PendingProgrammingSingularTooltip
        {
            get
            {
                return ResourceManager.GetString("PendingProgrammingSingularTooltip", resourceCulture);
            }
        }
    }
}
