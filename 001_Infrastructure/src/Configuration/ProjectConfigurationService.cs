/*
 * Reads and writes metadata/project.json under the project folder, using the injected serializer
 * options. Save serializes a configuration to that path, so the metadata folder must already
 * exist. LoadDetails returns empty details when the file is missing. For an older file it renames
 * the ProjectMetadata key in the raw text and writes the file back, then records database versions
 * for whichever v2 database files are present.
 */
using System;
using System.IO;
using System.Text.Json;
using JaldaTra.Application.Abstractions.Configuration;
using JaldaTra.Domain.Projects.Models;
using NuGet.Versioning;

namespace JaldaTra.Infrastructure.Configuration;

public class ProjectConfigurationService : IProjectConfigurationService
{
    public static readonly string CurrentProjectJsonVersion = "1.0.7";
    public static readonly string CurrentDatabaseVersion = "2.0.0";

    private readonly JsonSerializerOptions jsonSerializerOptions;
    private readonly string projectFolderPath;

    public ProjectConfigurationService(JsonSerializerOptions jsonSerializerOptions, string projectFolderPath)
    {
        this.jsonSerializerOptions = jsonSerializerOptions;
        this.projectFolderPath = projectFolderPath;
    }

    public void Save(ProjectConfiguration config)
    {
        string metadataDir = Path.Combine(projectFolderPath, "metadata");

        string json = System.Text.Json.JsonSerializer.Serialize(config, jsonSerializerOptions);

        File.WriteAllText(Path.Combine(metadataDir, "project.json"), json);
    }

    public ProjectDetails LoadDetails()
    {
        string projectPath = Path.Combine(projectFolderPath, "metadata", "project.json");
        if (!File.Exists(projectPath))
            return new ProjectDetails();

        string json = File.ReadAllText(projectPath);
        var projectDetails = System.Text.Json.JsonSerializer.Deserialize<ProjectDetails>(json, jsonSerializerOptions)
                   ?? new ProjectDetails();

        // A blank version, or one lower than CurrentProjectJsonVersion, triggers the upgrade; for
        // example "1.0.5" parses lower than "1.0.7". NuGetVersion.Parse throws on text it cannot
        // parse.
        if (string.IsNullOrWhiteSpace(projectDetails.ProjectJsonVersion)
            || NuGetVersion.Parse(projectDetails.ProjectJsonVersion) < NuGetVersion.Parse(CurrentProjectJsonVersion))
        {
            // Only the exact text with no space after the colon is matched. Deserializing again
            // from the edited text lets the old section fill Metadata.
            json = json.Replace("\"ProjectMetadata\":{", "\"Metadata\": {");
            projectDetails = System.Text.Json.JsonSerializer.Deserialize<ProjectDetails>(json, jsonSerializerOptions);

            File.WriteAllText(projectPath, json);
        }

        // These versions are set only on the returned object; they are not written back to
        // project.json.
        string prodElementsPath = Path.Combine(projectFolderPath, "database", "ElementsDataProduct_v2.db");
        if (File.Exists(prodElementsPath))
            projectDetails!.Metadata.ProdElementsDatabaseVersion = CurrentDatabaseVersion;

        string pcoElementsPath = Path.Combine(projectFolderPath, "database", "ElementsDataProdConfig_v2.db");
        if (File.Exists(pcoElementsPath))
            projectDetails!.Metadata.PcoElementsDatabaseVersion = CurrentDatabaseVersion;

        return projectDetails;
    }
}
