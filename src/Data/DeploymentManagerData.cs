/*
 * Turns each admin or deployment-client request into SQL over SQLite and returns entities, data
 * tables or status strings. Every public method builds its SQL text and hands it to Scalar, Query
 * or Table. These open a fresh connection per call through Open, bind the values through Command
 * and close it again, so calls share nothing but the database file. Save and Delete produce the
 * string replies, and Fill copies one row onto an entity by reflection. SystemSetting rows are
 * keyed by project, environment, type and name, and the endpoint address lives under project 0 and
 * environment 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Data.Sqlite;
using PELTANIX.VUE.DeploymentManager.Entities;

namespace PELTANIX.VUE.DeploymentManager.Data
{
    /// <summary>
    /// The data layer over the SQLite database named by DEPLOYMENTMANAGER_CONNECTION, else the
    /// file DeploymentManager.db in the working folder. Every connection first runs the embedded
    /// schema script, so a new file is a working database. Values always go in as parameters
    /// @p0, @p1, ... in the order given.
    /// </summary>
    public class DeploymentManagerData
    {
        private const string SettingSql = "SELECT SettingName, SettingValue FROM SystemSetting WHERE ProjectID = @p0 AND EnvironmentID = @p1 AND SettingType = ";
        /// <summary>
        /// Type and name under which the endpoint address is stored and read back, always for
        /// project 0 and environment 0.
        /// </summary>
        private const string EndpointType = "Endpoint";
        private const string EndpointName = "EndpointAddress";
        private const string EnvironmentServerSettingsSql = " JOIN ServerSetting ss ON ss.EnvironmentID = @p0 JOIN Server s ON s.ServerID = ss.ServerID";

        /// <summary>
        /// Read once per process from the embedded resource; where that resource is absent the
        /// stream is null and the type fails to initialise before any query runs.
        /// </summary>
        private static readonly string Schema = new StreamReader(
            typeof(DeploymentManagerData).Assembly.GetManifestResourceStream("DeploymentManager.sql")).ReadToEnd();

        #region Projects
        public ProjectInfo GetProjectDetails(ProjectInfo projectDetails)
        {
            return Fill(projectDetails, "SELECT * FROM Project WHERE ProjectID = @p0", projectDetails.ProjectID);
        }

        /// <summary>
        /// Project names are unique: ProjectName, the one checked column, is compared against every
        /// other project before writing.
        /// </summary>
        public string SaveProjectDetails(ProjectInfo projectDetails)
        {
            return Save("Project", "ProjectID", projectDetails.ProjectID, 1, new[] { "ProjectName", "Description" },
                projectDetails.ProjectName, projectDetails.Description);
        }

        public string DeleteProjectDetails(ProjectInfo projectDetails)
        {
            return Delete("Project", "ProjectID", projectDetails.ProjectID);
        }

        public DataTable GetProjectNames()
        {
            return Table("SELECT ProjectID, ProjectName FROM Project ORDER BY ProjectName");
        }

        public DataTable GetProjectList()
        {
            return Table("SELECT ProjectID, ProjectName, Description FROM Project ORDER BY ProjectID");
        }
        #endregion

        #region Environments
        public EnvironmentInfo GetEnvironmentDetails(EnvironmentInfo environmentDetails)
        {
            return Fill(environmentDetails, "SELECT * FROM Environment WHERE EnvironmentID = @p0", environmentDetails.EnvironmentID);
        }

        /// <summary>
        /// An environment name need only be unique within its project, since the check covers
        /// ProjectID and EnvironmentName together.
        /// </summary>
        public string SaveEnvironmentDetails(EnvironmentInfo environmentInfo)
        {
            return Save("Environment", "EnvironmentID", environmentInfo.EnvironmentID, 2, new[] { "ProjectID", "EnvironmentName" },
                environmentInfo.ProjectID, environmentInfo.EnvironmentName);
        }

        public string DeleteEnvironmentDetails(EnvironmentInfo environmentInfo)
        {
            return Delete("Environment", "EnvironmentID", environmentInfo.EnvironmentID);
        }

        /// <summary>
        /// Names shared by several projects collapse into one row, e.g. Test in two projects gives
        /// a single Test.
        /// </summary>
        public DataTable GetEnvironmentNames()
        {
            return Table("SELECT DISTINCT EnvironmentName FROM Environment ORDER BY EnvironmentName");
        }

        public DataTable GetEnvironmentsList()
        {
            return Table("SELECT e.EnvironmentID, e.EnvironmentName, e.ProjectID, p.ProjectName FROM Environment e " +
                "JOIN Project p ON p.ProjectID = e.ProjectID ORDER BY p.ProjectName, e.EnvironmentName");
        }
        #endregion

        #region Servers and server types
        public DataTable GetServerType(string Category)
        {
            return Table("SELECT ServerTypeID, ServerTypeName FROM ServerType WHERE Category = @p0 ORDER BY ServerTypeID", Category);
        }

        public ServerInfo GetServerDetails(ServerInfo serverDetails)
        {
            return Fill(serverDetails, "SELECT * FROM Server WHERE ServerID = @p0", serverDetails.ServerID);
        }

        public string SaveServerDetails(ServerInfo serverInfo)
        {
            return Save("Server", "ServerID", serverInfo.ServerID, 1, new[] { "ServerName", "ServerTypeID" },
                serverInfo.ServerName, serverInfo.ServerTypeID);
        }

        public string DeleteServerDetails(ServerInfo serverInfo)
        {
            return Delete("Server", "ServerID", serverInfo.ServerID);
        }

        /// <summary>
        /// Two result sets in one command, loaded as Servers and Releases in that order; the left
        /// join keeps a server whose type is unknown, with a null ServerTypeName.
        /// </summary>
        public DataSet GetServersAndReleasesList()
        {
            return Query("SELECT s.ServerID, s.ServerName, t.ServerTypeName FROM Server s " +
                "LEFT JOIN ServerType t ON t.ServerTypeID = s.ServerTypeID ORDER BY s.ServerName; " +
                "SELECT r.ReleaseID, p.ProjectName, r.VersionNumber, r.ReleasePath FROM Release r " +
                "JOIN Project p ON p.ProjectID = r.ProjectID ORDER BY p.ProjectName, r.ReleaseID",
                new object[0], "Servers", "Releases");
        }

        /// <summary>
        /// Servers with no deployment setting in this environment, so a new server, or one set up
        /// only elsewhere, is listed.
        /// </summary>
        public DataTable GetServersNotInEnvironmentId(string EnvironmentId)
        {
            return Table("SELECT ServerID, ServerName FROM Server WHERE ServerID NOT IN " +
                "(SELECT ServerID FROM ServerSetting WHERE EnvironmentID = @p0) ORDER BY ServerName", EnvironmentId);
        }
        #endregion

        #region Releases
        public ReleaseInfo GetReleaseDetails(ReleaseInfo releaseDetails)
        {
            return Fill(releaseDetails, "SELECT * FROM Release WHERE ReleaseID = @p0", releaseDetails.ReleaseID);
        }

        /// <summary>
        /// A version number is unique within its project, so saving 1.0 twice for one project gives
        /// ALREADYEXISTS.
        /// </summary>
        public string SaveReleaseDetails(ReleaseInfo releaseInfo)
        {
            return Save("Release", "ReleaseID", releaseInfo.ReleaseID, 2, new[] { "ProjectID", "VersionNumber", "ReleasePath" },
                releaseInfo.ProjectID, releaseInfo.VersionNumber, releaseInfo.ReleasePath);
        }

        public string DeleteReleaseDetails(ReleaseInfo releaseInfo)
        {
            return Delete("Release", "ReleaseID", releaseInfo.ReleaseID);
        }

        /// <summary>
        /// The version of the project's release with the highest ReleaseID below the given one;
        /// ReleaseID 0 gives the latest release. An empty string where there is none.
        /// </summary>
        public string GetPreviousVersionNumber(ReleaseInfo releaseDetails)
        {
            // Example: releases 4 (1.0) and 7 (1.1) of one project; ReleaseID 7 gives 1.0, 0 gives
            // 1.1, and 4 finds no row, whose null Convert.ToString turns into an empty string.
            return Convert.ToString(Scalar("SELECT VersionNumber FROM Release WHERE ProjectID = @p0 AND (@p1 = 0 OR ReleaseID < @p1) " +
                "ORDER BY ReleaseID DESC LIMIT 1", releaseDetails.ProjectID, releaseDetails.ReleaseID));
        }

        public DataTable GetReleaseAppliedStatus(ReleaseInfo releaseInfo)
        {
            // One row per log entry for the release, with its environment's name; the inner join
            // drops a log whose environment row is missing.
            return Table("SELECT l.*, e.EnvironmentName FROM ReleaseAppliedLog l " +
                "JOIN Environment e ON e.EnvironmentID = l.EnvironmentID WHERE l.ReleaseID = @p0 ORDER BY l.LogID", releaseInfo.ReleaseID);
        }
        #endregion

        #region Server deployment settings
        public DataTable GetServDeploymentSettingsList(int ServerID, int EnvironmentID)
        {
            return Table("SELECT * FROM ServerSetting WHERE ServerID = @p0 AND EnvironmentID = @p1 ORDER BY ServerSettingID", ServerID, EnvironmentID);
        }

        public string DeleteServDeploymentSettingDetails(ServerSettingInfo servSettingInfo)
        {
            return Delete("ServerSetting", "ServerSettingID", servSettingInfo.ServerSettingID);
        }

        public ServerSettingInfo GetDeploymentSettings(ServerSettingInfo servSettingDetails)
        {
            return Fill(servSettingDetails, "SELECT * FROM ServerSetting WHERE ServerSettingID = @p0", servSettingDetails.ServerSettingID);
        }

        public string SaveDeploymentSettingDetails(ServerSettingInfo servSettingInfo)
        {
            // The first three columns form the unique key, so a server holds a given app pool only
            // once per environment, while DeploymentPath may repeat.
            return Save("ServerSetting", "ServerSettingID", servSettingInfo.ServerSettingID, 3,
                new[] { "ServerID", "EnvironmentID", "AppPoolName", "DeploymentPath" },
                servSettingInfo.ServerID, servSettingInfo.EnvironmentID, servSettingInfo.AppPoolName, servSettingInfo.DeploymentPath);
        }

        /// <summary>
        /// The app pools that other servers use in the environment and this server does not.
        /// </summary>
        public DataTable GetAppPoolsNotInCurrentServer(ServerSettingInfo ServerSettingresInfo)
        {
            // @p0 appears twice and binds the same environment both times. Example: WEB01 has
            // ShopPool and ApiPool, APP01 only ApiPool; for APP01 the result is ShopPool.
            return Table("SELECT DISTINCT AppPoolName FROM ServerSetting WHERE EnvironmentID = @p0 " +
                "AND AppPoolName NOT IN (SELECT AppPoolName FROM ServerSetting WHERE EnvironmentID = @p0 AND ServerID = @p1) " +
                "ORDER BY AppPoolName", ServerSettingresInfo.EnvironmentID, ServerSettingresInfo.ServerID);
        }
        #endregion

        #region Email
        /// <summary>
        /// Looks up by ProjectID rather than by the row's key; with no row the item comes back
        /// unchanged, SendEmailDetailID included.
        /// </summary>
        public EmailDetailsInfo GetEmailSettingDetails(EmailDetailsInfo emailSettingDetails)
        {
            return Fill(emailSettingDetails, "SELECT * FROM EmailSetting WHERE ProjectID = @p0", emailSettingDetails.ProjectID);
        }

        public string SaveEmailSettingDetails(EmailDetailsInfo emailDetailsInfo)
        {
            // Only ProjectID is checked for uniqueness, so a project keeps at most one mail
            // setting row, which is what lets the read above go by ProjectID.
            return Save("EmailSetting", "SendEmailDetailID", emailDetailsInfo.SendEmailDetailID, 1,
                new[] { "ProjectID", "SmtpServer", "FromAddress", "ToAddress" },
                emailDetailsInfo.ProjectID, emailDetailsInfo.SmtpServer, emailDetailsInfo.FromAddress, emailDetailsInfo.ToAddress);
        }

        /// <summary>
        /// Adds a MailLog row and returns its MailLogID.
        /// </summary>
        public int LogMailMessageInfoDetails(string emailMessageAsString, string bodyData)
        {
            // The insert and last_insert_rowid share one command because that value belongs to the
            // connection, and Scalar opens a new connection on each call.
            return Convert.ToInt32(Scalar("INSERT INTO MailLog (MailMessage, Body) VALUES (@p0, @p1); SELECT last_insert_rowid()",
                emailMessageAsString, bodyData));
        }
        #endregion

        public DataSet GetTreeViewData()
        {
            // Three flat tables with no relations set between them; callers link them through the
            // ProjectID and EnvironmentID columns. Servers carries every ServerSetting column plus
            // the server name, one row per setting.
            return Query("SELECT ProjectID, ProjectName FROM Project ORDER BY ProjectName; " +
                "SELECT EnvironmentID, EnvironmentName, ProjectID FROM Environment ORDER BY EnvironmentName; " +
                "SELECT ss.*, s.ServerName FROM ServerSetting ss JOIN Server s ON s.ServerID = ss.ServerID ORDER BY s.ServerName",
                new object[0], "Projects", "Environments", "Servers");
        }

        #region Windows deployment client
        public DataTable GetWindowsProjectDetails(WindowsProjectInfo windowsProjectInfo)
        {
            // Matches the project by exact name and gives one row per environment; a project with
            // no environments gives no rows at all.
            return Table("SELECT p.ProjectID, p.ProjectName, e.EnvironmentID, e.EnvironmentName FROM Project p " +
                "JOIN Environment e ON e.ProjectID = p.ProjectID WHERE p.ProjectName = @p0 ORDER BY e.EnvironmentName",
                windowsProjectInfo.ProjectName);
        }

        public DataSet GetWindowsProjectReleaseDetails(WindowsProjectInfo windowsProjectInfo)
        {
            // @p0 is the project for Releases and @p1 the environment for AppliedReleases; the log
            // rows are filtered by environment only, not by project.
            return Query("SELECT * FROM Release WHERE ProjectID = @p0 ORDER BY ReleaseID; " +
                "SELECT l.*, r.VersionNumber FROM ReleaseAppliedLog l JOIN Release r ON r.ReleaseID = l.ReleaseID " +
                "WHERE l.EnvironmentID = @p1 ORDER BY l.LogID",
                new object[] { windowsProjectInfo.ProjectID, windowsProjectInfo.EnvironmentID }, "Releases", "AppliedReleases");
        }

        /// <summary>
        /// The project's releases that no log row marks as applied with Status Success, in any
        /// letter case, in the environment.
        /// </summary>
        public DataTable GetWindowsProjectReleaseToDeployDetails(WindowsProjectInfo windowsProjectInfo)
        {
            return Table("SELECT * FROM Release WHERE ProjectID = @p0 AND ReleaseID NOT IN (SELECT ReleaseID FROM ReleaseAppliedLog " +
                "WHERE EnvironmentID = @p1 AND UPPER(Status) = 'SUCCESS') ORDER BY ReleaseID",
                windowsProjectInfo.ProjectID, windowsProjectInfo.EnvironmentID);
        }

        public DataTable GetWindowsProjectReleaseAndDeploySettings(WindowsProjectInfo windowsProjectInfo)
        {
            // The environment is bound first because the shared join reads it as @p0, and the
            // release is @p1; each server setting of the environment gives one row carrying the
            // release's path.
            return Table("SELECT r.ReleaseID, r.VersionNumber, r.ReleasePath, s.ServerName, ss.AppPoolName, ss.DeploymentPath " +
                "FROM Release r" + EnvironmentServerSettingsSql + " WHERE r.ReleaseID = @p1 ORDER BY s.ServerName, ss.AppPoolName",
                windowsProjectInfo.EnvironmentID, windowsProjectInfo.ReleaseID);
        }

        public string InsertReleaseAppliedStatusintoLogtable(WindowsProjectInfo windowsProjectInfo)
        {
            // The insert returns no row, so Scalar's result is dropped; any failure arrives as an
            // exception, and the reply is TRUE otherwise.
            Scalar("INSERT INTO ReleaseAppliedLog (ReleaseID, EnvironmentID, ServerName, Status) VALUES (@p0, @p1, @p2, @p3)",
                windowsProjectInfo.ReleaseID, windowsProjectInfo.EnvironmentID, windowsProjectInfo.ServerName, windowsProjectInfo.Status);
            return "TRUE";
        }

        public string DbSystemTableInsertUpdate(WindowsProjectInfo windowsProjectInfo)
        {
            SaveSystemSetting(windowsProjectInfo.ProjectID, windowsProjectInfo.EnvironmentID, windowsProjectInfo.SettingType,
                windowsProjectInfo.SettingName, windowsProjectInfo.SettingValue);
            return "TRUE";
        }

        public void UpdateEndpointAddressDetails(string endpointdetails)
        {
            // Stored as a global setting under project 0 and environment 0, where
            // GetWindowsDeploymentSystemSettings reads it back.
            SaveSystemSetting(0, 0, EndpointType, EndpointName, endpointdetails);
        }

        public DataSet GetWindowsDeploymentSystemSettings(WindowsProjectInfo windowsProjectInfo)
        {
            // Two results: the Deployment settings of the project and environment, then the
            // endpoint value from the global row, an empty table where no address was saved.
            return Query(SettingSql + "@p2; SELECT SettingValue FROM SystemSetting " +
                "WHERE ProjectID = 0 AND EnvironmentID = 0 AND SettingType = @p3 AND SettingName = @p4",
                new object[] { windowsProjectInfo.ProjectID, windowsProjectInfo.EnvironmentID, "Deployment", EndpointType, EndpointName },
                "SystemSettings", "Endpoint");
        }

        public DataSet GetWindowsSupportRules(WindowsProjectInfo windowsProjectInfo)
        {
            // SettingSql appears twice; both copies share @p0 and @p1 and end at @p2 and @p3 for
            // the two setting types.
            return Query(SettingSql + "@p2; " + SettingSql + "@p3",
                new object[] { windowsProjectInfo.ProjectID, windowsProjectInfo.EnvironmentID, "SupportRule", "SupportRuleSetting" },
                "SupportRules", "SupportRuleSettings");
        }

        public DataTable GetWindowsSupportRulesSystemSettings(WindowsProjectInfo windowsProjectInfo)
        {
            return Settings(windowsProjectInfo, "SupportRuleSetting");
        }

        public DataTable GetWindowsPrechecks(WindowsProjectInfo windowsProjectInfo)
        {
            return Settings(windowsProjectInfo, "Precheck");
        }

        public DataTable GetWindowsRefreshLibraries(WindowsProjectInfo windowsProjectInfo)
        {
            return Settings(windowsProjectInfo, "RefreshLibrary");
        }

        public DataTable GetRefreshLibEnvDetails(WindowsProjectInfo windowsProjectInfo)
        {
            // Environment @p0 serves as both the join's filter and the WHERE, giving one row per
            // deployment setting and none when the environment has no settings.
            return Table("SELECT e.EnvironmentName, s.ServerName, ss.AppPoolName, ss.DeploymentPath FROM Environment e" +
                EnvironmentServerSettingsSql + " WHERE e.EnvironmentID = @p0 ORDER BY s.ServerName, ss.AppPoolName",
                windowsProjectInfo.EnvironmentID);
        }
        #endregion

        #region Entity builder and baseline
        public DataSet GetEntityData()
        {
            // Loaded as EntityClass and EntityAssembly; AssemblyBytes is not read here.
            return Query("SELECT EntityName, EntityXml FROM EntityClass ORDER BY EntityName; " +
                "SELECT AssemblyID, CsCode FROM EntityAssembly ORDER BY AssemblyID",
                new object[0], "EntityClass", "EntityAssembly");
        }

        /// <summary>
        /// Stores the XML under the root's Name attribute, else the root's element name, replacing
        /// what was stored under that name. Text that is not XML throws.
        /// </summary>
        public void SaveEntityClass(string strXml)
        {
            XElement root = XElement.Parse(strXml);
            Scalar("INSERT OR REPLACE INTO EntityClass (EntityName, EntityXml) VALUES (@p0, @p1)",
                (string)root.Attribute("Name") ?? root.Name.LocalName, strXml);
        }

        public void SaveAssembly(string intAssemblyId, byte[] bytesCustomEntity, string strCsCode)
        {
            // The id is bound as the given string; INSERT OR REPLACE overwrites any row that
            // clashes on a unique key.
            Scalar("INSERT OR REPLACE INTO EntityAssembly (AssemblyID, AssemblyBytes, CsCode) VALUES (@p0, @p1, @p2)",
                intAssemblyId, bytesCustomEntity, strCsCode);
        }

        /// <summary>
        /// Every table of the database, but SQLite's own, with its columns.
        /// </summary>
        public XElement GetSystemDataSource()
        {
            DataTable columns = Table("SELECT m.name AS TableName, c.name AS ColumnName, c.type AS ColumnType " +
                "FROM sqlite_master m JOIN pragma_table_info(m.name) c " +
                "WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite!_%' ESCAPE '!' ORDER BY m.name, c.cid");
            // Rows arrive sorted by table and column id, so each group keeps its columns in
            // declared order.
            return new XElement("SystemDataSource", columns.Rows.Cast<DataRow>()
                .GroupBy(row => (string)row["TableName"])
                .Select(table => new XElement("Table", new XAttribute("Name", table.Key),
                    table.Select(row => new XElement("Column",
                        new XAttribute("Name", row["ColumnName"]), new XAttribute("Type", row["ColumnType"]))))));
        }

        /// <summary>
        /// One table of rows for each Table element, named after it. The names come from the
        /// database's own list (GetSystemDataSource) and are put in the text quoted.
        /// </summary>
        public DataSet GetSystemData(XElement xeSystemSource)
        {
            string[] names = xeSystemSource.Elements("Table").Select(table => (string)table.Attribute("Name")).ToArray();
            // Double quotes inside a name are doubled so it stays one quoted identifier, e.g. a"b
            // becomes "a""b"; the same names label the result tables in order.
            return Query(string.Join("; ", names.Select(name => "SELECT * FROM \"" + name.Replace("\"", "\"\"") + "\"")),
                new object[0], names);
        }

        public DataTable GetBaselineScriptLogDetails(string baselineVersionName)
        {
            // Baseline rows are those without an IMPLName, null and empty alike;
            // GetPSspecificChangesFromBaseline reads the rows of one IMPLName.
            return Table("SELECT * FROM ScriptLog WHERE BaselineVersionName = @p0 AND IFNULL(IMPLName, '') = '' ORDER BY ScriptLogID",
                baselineVersionName);
        }

        public DataTable GetPSspecificChangesFromBaseline(string IMPLName)
        {
            return Table("SELECT * FROM ScriptLog WHERE IMPLName = @p0 ORDER BY ScriptLogID", IMPLName);
        }
        #endregion

        #region Helpers
        private static SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(
                System.Environment.GetEnvironmentVariable("DEPLOYMENTMANAGER_CONNECTION") ?? "Data Source=DeploymentManager.db");
            connection.Open();
            // The schema script runs on every open, so it must be safe to repeat against an
            // existing database, and its cost is paid on each call.
            using (SqliteCommand command = Command(connection, Schema, new object[0]))
            {
                command.ExecuteNonQuery();
            }
            return connection;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, object[] values)
        {
            SqliteCommand command = new SqliteCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                // Names follow position, @p0 for values[0] and so on; a null value is bound as
                // DBNull so it reaches SQLite as NULL.
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }

        private static object Scalar(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
            {
                // With several statements the value comes from the first row of the first
                // statement that yields columns, such as the SELECT after an INSERT; null where
                // that yields no row.
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Loads each result of the SQL into a table of the given name. The set does not enforce
        /// constraints, since a join's rows need not be unique on the base table's key.
        /// </summary>
        private static DataSet Query(string sql, object[] values, params string[] names)
        {
            DataSet dataSet = new DataSet { EnforceConstraints = false };
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                // Each result set fills the table at the same position in names, creating it under
                // that name.
                dataSet.Load(reader, LoadOption.OverwriteChanges, names);
            }
            return dataSet;
        }

        private static DataTable Table(string sql, params object[] values)
        {
            return Query(sql, values, "Table").Tables[0];
        }

        private static DataTable Settings(WindowsProjectInfo windowsProjectInfo, string settingType)
        {
            return Table(SettingSql + "@p2", windowsProjectInfo.ProjectID, windowsProjectInfo.EnvironmentID, settingType);
        }

        private static void SaveSystemSetting(int projectId, int environmentId, string settingType, string settingName, string settingValue)
        {
            // The ON CONFLICT target needs a unique index over those four columns; with it, a
            // repeat save updates the value in place instead of adding a row.
            Scalar("INSERT INTO SystemSetting (ProjectID, EnvironmentID, SettingType, SettingName, SettingValue) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4) ON CONFLICT (ProjectID, EnvironmentID, SettingType, SettingName) " +
                "DO UPDATE SET SettingValue = excluded.SettingValue",
                projectId, environmentId, settingType, settingName, settingValue);
        }

        /// <summary>
        /// Reads the row into the item's properties of the same names; where there is no row the
        /// item comes back as it was.
        /// </summary>
        private static T Fill<T>(T item, string sql, object key)
        {
            DataTable table = Table(sql, key);
            foreach (DataRow row in table.Rows)
            {
                foreach (DataColumn column in table.Columns)
                {
                    // GetProperty matches the column name exactly, so every column the query
                    // returns needs a public property of that name on T.
                    PropertyInfo property = typeof(T).GetProperty(column.ColumnName);
                    object value = row[column];
                    // ChangeType narrows SQLite's Int64 to an int property, e.g. 5L to 5, and NULL
                    // sets null; where several rows match, the last one read wins.
                    property.SetValue(item, value == DBNull.Value ? null : Convert.ChangeType(value, property.PropertyType));
                }
            }
            return item;
        }

        /// <summary>
        /// "ALREADYEXISTS" where another row holds the values of the first uniqueColumns columns;
        /// else inserts (id 0) and returns the new key, or updates row id and returns its key, or
        /// "0" where no row has that key.
        /// </summary>
        private static string Save(string table, string key, int id, int uniqueColumns, string[] columns, params object[] values)
        {
            // The values are followed by id, so id binds as @p numbered by the count of values:
            // for a server, ServerName @p0, ServerTypeID @p1, ServerID @p2.
            object[] parameters = values.Concat(new object[] { id }).ToArray();
            string idParameter = "@p" + values.Length;
            // Column = @pN pairs in value order; the first uniqueColumns of them form the
            // duplicate check and all of them the UPDATE's SET list.
            IEnumerable<string> assignments = columns.Select((column, i) => column + " = @p" + i);
            // For a server this reads SELECT COUNT(*) FROM Server WHERE ServerName = @p0 AND
            // ServerID <> @p2; the key test leaves out the row being updated, so resaving a row
            // unchanged passes.
            if (Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + table + " WHERE " + string.Join(" AND ", assignments.Take(uniqueColumns)) +
                " AND " + key + " <> " + idParameter, parameters)) > 0)
            {
                return "ALREADYEXISTS";
            }
            if (id == 0)
            {
                // The id parameter is bound but not named in VALUES; the new key comes back as
                // text, read in the same command as the insert.
                return Convert.ToString(Scalar("INSERT INTO " + table + " (" + string.Join(", ", columns) + ") VALUES (" +
                    string.Join(", ", columns.Select((column, i) => "@p" + i)) + "); SELECT last_insert_rowid()", parameters));
            }
            // changes() counts the rows the UPDATE touched, so an id with no row, e.g. ReleaseID
            // 42, gives the string 0.
            return Convert.ToInt32(Scalar("UPDATE " + table + " SET " + string.Join(", ", assignments) + " WHERE " + key + " = " +
                idParameter + "; SELECT changes()", parameters)) > 0 ? id.ToString() : "0";
        }

        /// <summary>
        /// "SUCCESS" where a row with the key went, else "NOTFOUND".
        /// </summary>
        private static string Delete(string table, string key, int id)
        {
            // changes() is read in the same command as the DELETE, since it reports the last
            // statement on that connection.
            return Convert.ToInt32(Scalar("DELETE FROM " + table + " WHERE " + key + " = @p0; SELECT changes()", id)) > 0
                ? "SUCCESS" : "NOTFOUND";
        }
        #endregion
    }
}
