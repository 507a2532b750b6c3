using Microsoft.Extensions.Configuration;

/// <summary>
/// A type for providing a switch read from the configuration
/// </summary>
internal class FeatureSettings2 : IFlagProvider {
    private readonly IConfiguration _configuration;
    public FeatureSettings2(IConfiguration configuration) {
        _configuration = configuration;
    }

    public bool IsEnabled => _configuration.GetValue<bool?>("IsProductionBuild") == true;
}
