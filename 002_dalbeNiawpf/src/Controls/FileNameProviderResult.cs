namespace dalbeNia.wpf.Controls;

/// <summary>
/// Outcome of an IFileNameProvider: whether the user chose a file, and its name when chosen.
/// </summary>
public class FileNameProviderResult
{
    public bool IsProvided { get; set; }

    public string? FileName { get; set; }
}
