/*
 * Turns the JSON text of a project file into the latest project data model, migrating older
 * formats along the way. GetLatestProjectData parses the text, then offers the object to each
 * reader in _projectReaders in list order. A reader returns null when the version field it checks
 * is missing, unparseable or of another major version. The first non-null result is returned,
 * flagged when activities were migrated.
 */
namespace UiPath.Project.ProjectData
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json.Linq;
    using LocalizationResources;
    using UiPath.Shared;

    internal sealed class WorkflowDataUpgrade
    {
        /// <summary>
        /// Decorated list of migrate functions that will read a projectFile payload and generate a project data object of the latest version.
        /// </summary>
        private readonly List<Func<JObject, ReadWfProjectDataResult>> _projectReaders = new List<Func<JObject, ReadWfProjectDataResult>>()
        {
            projectJson =>
            {
                // Schema major 4 is already the latest shape, so it is deserialized with no
                // migration.
                if (TryGetFieldAsVersion(projectJson, "SchemaVersion", out var version) && version.Major == 4)
                {
                    return new ReadWfProjectDataResult(projectJson.ToObject<LatestProjectData>());
                }

                return null;
            },
            projectJson =>
            {
                if (TryGetFieldAsVersion(projectJson, "SchemaVersion", out var version) && version.Major == 3)
                {
                    return new ReadWfProjectDataResult(ProjectMigrations.Migrate(projectJson.ToObject<WfProjectData_3>()));
                }

                return null;
            },
            projectJson =>
            {
                if (TryGetFieldAsVersion(projectJson, "ToolVersion", out var version))
                {
                    if (version.Major == 17 || version.Major == 18)
                    {
                        // Tool versions 17 and 18 are read as the second format and migrated
                        // twice, each Migrate output feeding the next.
                        return new ReadWfProjectDataResult(ProjectMigrations.Migrate(ProjectMigrations.Migrate(projectJson.ToObject<WfProjectData_2>())))
                        {
                            DidMigrateActivities = true
                        };
                    }
                }

                return null;
            },
            projectJson =>
            {
                if (TryGetFieldAsVersion(projectJson, "Version", out var version) && version.Major == 2016)
                {
                    // A Version field with major 2016 marks the first format, which takes three
                    // migration steps.
                    return new ReadWfProjectDataResult(ProjectMigrations.Migrate(ProjectMigrations.Migrate(ProjectMigrations.Migrate(projectJson.ToObject<WfProjectData_1>())))) { DidMigrateActivities = true };
                }

                return null;
            },
        };

        internal ReadWfProjectDataResult GetLatestProjectData(string projectContent)
        {
            JObject projectJson = null;
            try
            {
                projectJson = JObject.Parse(projectContent);
            }
            catch (Exception ex)
            {
                // A parse failure is rethrown with a localized message, and the parse error is
                // kept as the inner exception.
                throw new Exception(ExceptionMessages.InvalidFileContent, ex);
            }

            // Order matters: a document with both SchemaVersion and ToolVersion is tried against
            // the SchemaVersion readers first.
            foreach (var projectReader in this._projectReaders)
            {
                var projectData = projectReader(projectJson);
                if (projectData != null)
                {
                    return projectData;
                }
            }

            // Reached only when no reader recognized the document.
            throw new NotSupportedException(ExceptionMessages.ErrDetermineVersion);
        }

        private static bool TryGetFieldAsVersion(JObject jObject, string field, out Version version)
        {
            try
            {
                // Field names match ignoring case, so "schemaVersion" is found. Version needs at
                // least major.minor, so "4" throws, is traced and counts as not found, while "3.1"
                // yields major 3.
                if (jObject.TryGetValue(field, StringComparison.OrdinalIgnoreCase, out var projectVersion))
                {
                    version = new Version(projectVersion.ToString());
                    return true;
                }
            }
            catch (Exception exception)
            {
                exception.Trace();
            }

            version = null;
            return false;
        }
    }

    internal sealed class ReadWfProjectDataResult
    {
        public ReadWfProjectDataResult(LatestProjectData projectData)
        {
            this.ProjectData = projectData;
        }

        public LatestProjectData ProjectData { get; }

        /// <summary>
        /// Set to true only by the ToolVersion and Version readers.
        /// </summary>
        public bool DidMigrateActivities { get; internal set; }
    }
}
