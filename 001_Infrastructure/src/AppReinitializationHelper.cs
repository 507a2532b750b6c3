/*
 * Starts product location when the Autofac container is built: Autofac calls Start through
 * IStartable, which delegates to StartAsync, which reads an id from configuration and hands it,
 * with the file system and registry providers, to a new ProductLocator.
 */
using Autofac;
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
        // GetValue returns null when the key is absent, and that null is passed to the locator
        // unchanged.
        string aid = _configuration.GetValue<string>(Coupling.GuidId);
        IInitializable locator = new ProductLocator(aid, _fileSystem, _registryProvider);
        locator.LocateAsync();

        return Task.CompletedTask;
    }

    void IStartable.Start() => StartAsync();
}
