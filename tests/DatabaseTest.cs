/*
 * Gives each test its own temporary SQLite file, passed to the business layer through
 * DEPLOYMENTMANAGER_CONNECTION, and deletes that file in Dispose. Derived tests seed rows with the
 * save helpers and read query results back as string arrays through Column.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using PELTANIX.VUE.DeploymentManager.Business;
using PELTANIX.VUE.DeploymentManager.Entities;
using Xunit;

// The database file is named by one process-wide environment variable, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELTANIX.VUE.DeploymentManager.Tests
{
    /// <summary>
    /// Points DEPLOYMENTMANAGER_CONNECTION at a new temporary database file for each test and
    /// deletes it afterwards.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the fresh GUID gives every test an empty
        /// database.
        /// </summary>
        protected readonly string ConnectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        /// <summary>
        /// Field initializers run before the constructor body, so this object exists before the
        /// environment variable is set.
        /// </summary>
        protected readonly DeploymentManagerBusiness Business = new DeploymentManagerBusiness();

        protected DatabaseTest()
        {
            Environment.SetEnvironmentVariable("DEPLOYMENTMANAGER_CONNECTION", ConnectionString);
        }

        public void Dispose()
        {
            // Pooled connections keep the file open; clearing them first lets the delete succeed.
            SqliteConnection.ClearAllPools();
            File.Delete(new SqliteConnectionStringBuilder(ConnectionString).DataSource);
        }

        protected ProjectInfo SaveProject(string name)
        {
            // The returned object carries the generated key that tests read, such as ProjectID.
            return Business.SaveProjectDetails(new ProjectInfo { ProjectName = name, Description = name + " project" });
        }

        protected EnvironmentInfo SaveEnvironment(int projectId, string name)
        {
            return Business.SaveEnvironmentDetails(new EnvironmentInfo { ProjectID = projectId, EnvironmentName = name });
        }

        protected ServerInfo SaveServer(string name)
        {
            return Business.SaveServerDetails(new ServerInfo { ServerName = name, ServerTypeID = 1 });
        }

        protected ReleaseInfo SaveRelease(int projectId, string version)
        {
            return Business.SaveReleaseDetails(new ReleaseInfo { ProjectID = projectId, VersionNumber = version, ReleasePath = "/builds/" + version });
        }

        protected ServerSettingInfo SaveSetting(int serverId, int environmentId, string appPool)
        {
            return Business.SaveDeploymentSettingDetails(new ServerSettingInfo
            {
                ServerID = serverId, EnvironmentID = environmentId, AppPoolName = appPool, DeploymentPath = "/sites/" + appPool
            });
        }

        protected static string[] Column(DataTable table, string column)
        {
            // Values come back in the table's row order, so array assertions also check query
            // ordering; DBNull becomes an empty string.
            return table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row[column])).ToArray();
        }
    }
}
