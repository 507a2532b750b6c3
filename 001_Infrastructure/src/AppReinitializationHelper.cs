using CommunityToolkit.Mvvm.Messaging.Messages;
using Microsoft.Extensions.Configuration;
using JaldaTra.Shared;

/// <summary>
/// Startup task that runs the product locator
/// </summary>
public class StartupTask : IStartable {
    IConfiguration _configuration;
    IFileSystem _fileSystem;
    IRegistryProvider _registryProvider;

    public StartupTask(
        IConfiguration configuration,
        IFileSystem fileSystem,
        IRegistryProvider registryProvider) {
        _configuration = configuration;
        _fileSystem = fileSystem;
        _registryProvider = registryProvider;
    }

    public Task StartAsync() {
        string aid = _configuration.GetValue<string>(Coupling.GuidId);
        IInitializable locator = new ProductLocator(aid, _fileSystem, _registryProvider);
        locator.LocateAsync();

        return Task.CompletedTask;
    }
}

public sealed class SessionReLoginRequest : AsyncRequestMessage<SessionReLoginResponse> {
}

public class SessionReLoginResponse {
    /// <summary>
    /// Initializes a new instance of the <see cref="SessionReLoginResponse"/> class.
    /// </summary>
    /// <param name="result">Result of the session expired re-login process</param>
    /// <param name="newLoggedInUser">New logged in user (if different from current, otherwise empty)</param>
    public SessionReLoginResponse(SessionExpiredReLoginResult result, string newLoggedInUser) {
        Result = result;
        Msg = newLoggedInUser ?? string.Empty;
    }

    private readonly SessionExpiredReLoginResult Result;
    public SessionExpiredReLoginResult LoginResult => Result;

    private readonly string Msg;
    public string Message => Msg;
}
