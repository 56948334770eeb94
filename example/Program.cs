/*
 * Walks the business layer once from top to bottom, feeding each key a save returns into the next:
 * the project's id goes into its environment and release, and the server's and environment's ids
 * go into the deployment setting. Each reply's code, message and key are printed, then each table
 * of the tree data with its rows as comma-separated values.
 */
using System;
using System.Data;
using PELTANIX.VUE.DeploymentManager.Business;
using PELTANIX.VUE.DeploymentManager.Entities;

// Saves a project, an environment, a server, a release and a deployment setting, then prints the
// tree. The names carry the time of the run, so each run adds new rows beside the earlier ones.
DeploymentManagerBusiness business = new DeploymentManagerBusiness();
// The stamp has second resolution, so two runs within the same second build the same names.
string run = DateTime.Now.ToString("yyyyMMddHHmmss");

ProjectInfo project = business.SaveProjectDetails(new ProjectInfo { ProjectName = "Shop " + run, Description = "Web shop" });
Console.WriteLine($"Project: {project.ResponseCode} {project.ResponseMessage} ProjectID={project.ProjectID}");

EnvironmentInfo environment = business.SaveEnvironmentDetails(new EnvironmentInfo { ProjectID = project.ProjectID, EnvironmentName = "Test" });
Console.WriteLine($"Environment: {environment.ResponseCode} {environment.ResponseMessage} EnvironmentID={environment.EnvironmentID}");

ServerInfo server = business.SaveServerDetails(new ServerInfo { ServerName = "WEB-" + run, ServerTypeID = 1 });
Console.WriteLine($"Server: {server.ResponseCode} {server.ResponseMessage} ServerID={server.ServerID}");

ReleaseInfo release = business.SaveReleaseDetails(new ReleaseInfo { ProjectID = project.ProjectID, VersionNumber = "1.0.0", ReleasePath = @"\\builds\shop\1.0.0" });
Console.WriteLine($"Release: {release.ResponseCode} {release.ResponseMessage} ReleaseID={release.ReleaseID}");

ServerSettingInfo setting = business.SaveDeploymentSettingDetails(new ServerSettingInfo
{
    ServerID = server.ServerID, EnvironmentID = environment.EnvironmentID, AppPoolName = "ShopPool", DeploymentPath = @"C:\inetpub\shop"
});
Console.WriteLine($"Deployment setting: {setting.ResponseCode} {setting.ResponseMessage} ServerSettingID={setting.ServerSettingID}");

// The tree set holds one table per level, printed in the order the set holds them.
foreach (DataTable table in business.GetTreeViewData().Tables)
{
    Console.WriteLine(table.TableName + ":");
    foreach (DataRow row in table.Rows)
    {
        Console.WriteLine("  " + string.Join(", ", row.ItemArray));
    }
}
