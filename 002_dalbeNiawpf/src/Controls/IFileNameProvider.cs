/*
 * Contract for obtaining a file name wrapped in a FileNameProviderResult object.
 */
namespace dalbeNia.wpf.Controls;

public interface IFileNameProvider
{
    FileNameProviderResult GetFileName();
}
