/// <summary>
/// Backend paths of the association and audit-log calls, in the api/v{Version}/... form of the
/// other clients (LocksProvider); query strings are appended by the callers.
/// </summary>
internal static class RemoteDataAccessRoute
{
    const string Api = "api/v1/";

    internal static class Association
    {
        public const string Get = Api + "associations";
        public const string DeleteSydetoId = Api + "associations/sydeto-id";
    }

    internal static class AuditLogs
    {
        public const string Get = Api + "audit-logs";
        public const string SendAll = Api + "audit-logs/full";
    }
}
