/// <summary>
/// Gives the build identification shown beside the version label; implemented by
/// Infrastructure's BuildInfoProvider.
/// </summary>
public interface IBuildInfoProvider
{
    string GetBuildInfo();
}
