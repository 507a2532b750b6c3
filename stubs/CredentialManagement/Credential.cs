// Stub of the unserved CredentialManagement package, written from its caller (001 CredentialStore.cs):
// a credential is kept by its target in a per-user JSON file (credentials.json in the user's local
// application data, readable by the user alone) in place of the Windows credential store.
using System.Text.Json;

namespace CredentialManagement;

public enum PersistanceType
{
    LocalComputer
}

public enum CredentialType
{
    Generic
}

public class Credential
{
    static readonly Lock FileLock = new();
    static readonly string StorePath = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CredentialManagement", "credentials.json");

    public string Target { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public PersistanceType PersistanceType { get; set; }
    public CredentialType Type { get; set; }

    // Fills Username and Password from the stored credential of this target; false if there is none.
    public bool Load()
    {
        lock (FileLock)
        {
            if (!ReadStore().TryGetValue(Key, out var stored))
            {
                return false;
            }

            Username = stored.Username;
            Password = stored.Password;
            PersistanceType = stored.PersistanceType;
            return true;
        }
    }

    public bool Save()
    {
        lock (FileLock)
        {
            var store = ReadStore();
            store[Key] = this;
            WriteStore(store);
            return true;
        }
    }

    // Removes the stored credential of this target; false if there was none.
    public bool Delete()
    {
        lock (FileLock)
        {
            var store = ReadStore();
            if (!store.Remove(Key))
            {
                return false;
            }

            WriteStore(store);
            return true;
        }
    }

    string Key => $"{Type}:{Target}";

    static Dictionary<string, Credential> ReadStore() =>
        File.Exists(StorePath) ? JsonSerializer.Deserialize<Dictionary<string, Credential>>(File.ReadAllText(StorePath)) ?? [] : [];

    static void WriteStore(Dictionary<string, Credential> store)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(StorePath)!);
        File.WriteAllText(StorePath, JsonSerializer.Serialize(store));
        if (!OperatingSystem.IsWindows())
        {
            File.SetUnixFileMode(StorePath, UnixFileMode.UserRead | UnixFileMode.UserWrite);
        }
    }
}
