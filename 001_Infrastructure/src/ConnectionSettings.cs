/// <summary>
/// Holds the host, database name, user name and password for a database connection; the constructor
/// sets all four.
/// </summary>
public class ConnectionSettings
{
    public ConnectionSettings(string hostName, string databaseName, string userName, string password)
    {
        HostName = hostName;
        DatabaseName = databaseName;
        UserName = userName;
        Password = password;
    }

    public string HostName { get; set; }

    public string DatabaseName { get; set; }

    public string UserName { get; set; }

    public string Password { get; set; }
}
