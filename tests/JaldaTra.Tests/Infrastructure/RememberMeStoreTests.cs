using System.IO;
using System.Security;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Application.LocalStorage;
using Xunit;

namespace JaldaTra.Tests.Infrastructure;

public class RememberMeStoreTests
{
	[Fact]
	public void RememberedSignInComesBackAsSavedAndIsStoredEncrypted()
	{
		var files = new MemoryFiles();
		var store = new RememberMeStore(new MarkingCipher(), files);
		var userId = Guid.NewGuid();

		store.SaveRememberMe(new RememberMeState
		{
			RememberMe = true,
			SsoLogin = true,
			HasDismissedHelpBanner = true,
			UserName = "ann@example.test",
			Region = "eu",
			LanguageCode = "de",
			UserGuids = { [CognitoEnvironment.Canada] = userId }
		});
		var loaded = store.LoadRememberMe();

		Assert.True(loaded.RememberMe && loaded.SsoLogin && loaded.HasDismissedHelpBanner);
		Assert.Equal(("ann@example.test", "eu", "de"), (loaded.UserName, loaded.Region, loaded.LanguageCode));
		Assert.Equal(userId, loaded.UserGuids[CognitoEnvironment.Canada]);
		Assert.DoesNotContain("ann@example.test", files.Files[AppPaths.ConfigFilePath]);
	}

	[Fact]
	public void StoringAnEnvironmentAgainReplacesItsUserAndKeepsTheRest()
	{
		var store = new RememberMeStore(new MarkingCipher(), new MemoryFiles());
		var latest = Guid.NewGuid();

		store.SaveRememberMe(new RememberMeState { UserName = "ann@example.test" });
		store.StoreEnvironment(CognitoEnvironment.Canada, Guid.NewGuid());
		store.StoreEnvironment(CognitoEnvironment.Canada, latest);
		var loaded = store.LoadRememberMe();

		Assert.Equal(latest, Assert.Single(loaded.UserGuids).Value);
		Assert.Equal("ann@example.test", loaded.UserName);
	}

	private sealed class MarkingCipher : IEnvironmentSecretStore
	{
		public string ProtectValue(string value) => "enc:" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));

		public string UnprotectValue(string value) => System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(value["enc:".Length..]));

		public string SerializeEnvironmentMap(Dictionary<CognitoEnvironment, Guid> environmentMap) => ProtectValue(System.Text.Json.JsonSerializer.Serialize(environmentMap));

		public Dictionary<CognitoEnvironment, Guid> DeserializeEnvironmentMap(string value) => System.Text.Json.JsonSerializer.Deserialize<Dictionary<CognitoEnvironment, Guid>>(UnprotectValue(value))!;

		public string ProtectSecureValue(string key, SecureString value) => throw new NotSupportedException();

		public string UnprotectSecureValue(SecureString value) => throw new NotSupportedException();

		public (string, string) SplitValue(string value, int index) => throw new NotSupportedException();
	}

	private sealed class MemoryFiles : IFileSystem
	{
		public Dictionary<string, string> Files { get; } = [];

		private readonly HashSet<string> directories = [];

		public string ReadAllText(string path) => Files[path];

		public void WriteAllText(string path, string contents) => Files[path] = contents;

		public void CreateDirectory(string path) => directories.Add(path);

		public bool DirectoryExists(string path) => directories.Contains(path);

		public bool FileExists(string path) => Files.ContainsKey(path);

		public string[] GetFiles(string path, string searchPattern, SearchOption searchOption) => throw new NotSupportedException();

		public string[] GetDirectories(string directory, string searchPattern) => throw new NotSupportedException();

		public void DeleteFile(string path) => Files.Remove(path);

		public void CopyFile(string sourcePath, string destinationPath) => Files[destinationPath] = Files[sourcePath];
	}
}
