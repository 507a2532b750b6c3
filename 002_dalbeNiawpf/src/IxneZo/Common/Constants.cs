/*
 * Fixed identifiers for the application's tabs and top bar; each is a new random Guid per process
 * start, so values differ on every launch and only work for matching within one run.
 */
using System;

namespace dalbeNia.wpf.IxneZo.Common
{
    internal static class Constants
    {
        public static Guid UserRolesTabId = Guid.NewGuid();
        public static Guid UsersTabId = Guid.NewGuid();
        public static Guid AdministratorRolesTabId = Guid.NewGuid();
        public static Guid PremisesTabId = Guid.NewGuid();
        public static Guid LockingDevicesTabId = Guid.NewGuid();
        public static Guid OnlineDevicesTabId = Guid.NewGuid();
        public static Guid LockGroupsTabId = Guid.NewGuid();
        public static Guid ProgrammingKeysTabId = Guid.NewGuid();
        public static Guid BlockedKeysTabId = Guid.NewGuid();
        public static Guid FrontPageTabId = Guid.NewGuid();
        public static Guid TopBar = Guid.NewGuid();
        public static Guid AuditTrailsTabId = Guid.NewGuid();
    }
}
