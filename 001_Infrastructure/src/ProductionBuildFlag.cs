using Microsoft.Extensions.Configuration;

/// <summary>
/// A type for providing a switch read from the configuration
/// </summary>
internal class ProductionBuildFlag : IFlagProvider {
    private readonly IConfiguration _configuration;
    public ProductionBuildFlag(IConfiguration configuration) {
        _configuration = configuration;
    }

    public bool IsEnabled => _configuration.GetValue<bool?>("IsProductionBuild") == true;
}
