/*
 * Runs the admin-side calls of DeploymentManagerBusiness, one concern per test. Each test builds
 * the rows it needs through helpers inherited from DatabaseTest, then checks the replies placed on
 * the returned entities and the row order the SQL imposes on each list. Ids and counts asserted as
 * literals, such as MailLogID 1 and project 1, hold only where every table starts empty for the
 * test.
 */
using System.Data;
using PELTANIX.VUE.DeploymentManager.Entities;
using Xunit;

namespace PELTANIX.VUE.DeploymentManager.Tests
{
    public class AdminJobTests : DatabaseTest
    {
        [Fact]
        public void Projects()
        {
            ProjectInfo zeta = SaveProject("Zeta");
            ProjectInfo alpha = SaveProject("Alpha");
            Assert.Equal(ProjectInfo.ResponseCodeEnum.Success, alpha.ResponseCode);
            Assert.Equal("Success", alpha.ResponseMessage);

            // Saving with an existing ProjectID updates that row in place.
            ProjectInfo update = Business.SaveProjectDetails(new ProjectInfo { ProjectID = zeta.ProjectID, ProjectName = "Beta", Description = "renamed" });
            Assert.Equal(ProjectInfo.ResponseCodeEnum.Success, update.ResponseCode);
            ProjectInfo read = Business.GetProjectDetails(new ProjectInfo { ProjectID = zeta.ProjectID });
            Assert.Equal(("Beta", "renamed"), (read.ProjectName, read.Description));
            Assert.Equal(new[] { "Alpha", "Beta" }, Column(Business.GetProjectNames(), "ProjectName"));
            // GetProjectList keeps key order, so Zeta's row, saved first and now Beta, leads,
            // while GetProjectNames above sorts Alpha first.
            Assert.Equal(new[] { "renamed", "Alpha project" }, Column(Business.GetProjectList(), "Description"));

            ProjectInfo deleted = Business.DeleteProjectDetails(new ProjectInfo { ProjectID = alpha.ProjectID });
            // The delete reply's message is lowercase success, unlike the Success a save gives.
            Assert.Equal((ProjectInfo.ResponseCodeEnum.Success, "success"), (deleted.ResponseCode, deleted.ResponseMessage));
            Assert.Equal(new[] { "Beta" }, Column(Business.GetProjectList(), "ProjectName"));
        }

        [Fact]
        public void Environments()
        {
            int shop = SaveProject("Shop").ProjectID;
            int crm = SaveProject("Crm").ProjectID;
            EnvironmentInfo test = SaveEnvironment(shop, "Test");
            SaveEnvironment(shop, "Live");
            EnvironmentInfo crmTest = SaveEnvironment(crm, "Test");

            Assert.Equal(crm, Business.GetEnvironmentDetails(new EnvironmentInfo { EnvironmentID = crmTest.EnvironmentID }).ProjectID);
            // Test exists in both projects but appears once, since the names are read DISTINCT.
            Assert.Equal(new[] { "Live", "Test" }, Column(Business.GetEnvironmentNames(), "EnvironmentName"));
            // Ordered by project name then environment name: Crm Test, Shop Live, Shop Test.
            Assert.Equal(new[] { "Crm", "Shop", "Shop" }, Column(Business.GetEnvironmentsList(), "ProjectName"));

            Assert.Equal(EnvironmentInfo.ResponseCodeEnum.Success, Business.DeleteEnvironmentDetails(test).ResponseCode);
            // With Shop's Test gone, the list reads Crm Test then Shop Live.
            Assert.Equal(new[] { "Test", "Live" }, Column(Business.GetEnvironmentsList(), "EnvironmentName"));
        }

        [Fact]
        public void ServerTypes()
        {
            // Relies on the server types the database starts with: only IIS in Web, and
            // ServerTypeID 3 in Database, compared as the string 3.
            Assert.Equal(new[] { "IIS" }, Column(Business.GetServerType("Web"), "ServerTypeName"));
            Assert.Equal(new[] { "3" }, Column(Business.GetServerType("Database"), "ServerTypeID"));
        }

        [Fact]
        public void Servers()
        {
            ServerInfo web = SaveServer("WEB01");
            // Type 2 makes APP01 a Windows Service, as the Servers table below shows.
            ServerInfo app = Business.SaveServerDetails(new ServerInfo { ServerName = "APP01", ServerTypeID = 2 });
            int environment = SaveEnvironment(SaveProject("Shop").ProjectID, "Test").EnvironmentID;
            // Uses 1 as the project id, which is Shop's only where the tables start empty.
            SaveRelease(1, "1.0");
            SaveSetting(web.ServerID, environment, "ShopPool");

            Assert.Equal(2, Business.GetServerDetails(new ServerInfo { ServerID = app.ServerID }).ServerTypeID);
            DataSet list = Business.GetServersAndReleasesList();
            // Servers sort by name, so APP01's type comes before WEB01's.
            Assert.Equal(new[] { "Windows Service", "IIS" }, Column(list.Tables["Servers"], "ServerTypeName"));
            Assert.Equal(new[] { "Shop" }, Column(list.Tables["Releases"], "ProjectName"));
            // Only WEB01 has a setting in the environment, so APP01 alone is left; the id goes in
            // as text.
            Assert.Equal(new[] { "APP01" }, Column(Business.GetServersNotInEnvironmentId(environment.ToString()), "ServerName"));

            Assert.Equal(ServerInfo.ResponseCodeEnum.Success, Business.DeleteServerDetails(web).ResponseCode);
            Assert.Equal(new[] { "APP01" }, Column(Business.GetServersAndReleasesList().Tables["Servers"], "ServerName"));
        }

        [Fact]
        public void Releases()
        {
            int shop = SaveProject("Shop").ProjectID;
            int environment = SaveEnvironment(shop, "Test").EnvironmentID;
            ReleaseInfo first = SaveRelease(shop, "1.0");
            ReleaseInfo second = SaveRelease(shop, "1.1");
            // Crm's 9.0 never counts below, being another project's release.
            SaveRelease(SaveProject("Crm").ProjectID, "9.0");

            Assert.Equal("/builds/1.1", Business.GetReleaseDetails(new ReleaseInfo { ReleaseID = second.ReleaseID }).ReleasePath);
            // The release before the second is 1.0; with no ReleaseID the latest, 1.1, comes back;
            // and nothing before the first gives an empty string.
            Assert.Equal("1.0", Business.GetPreviousVersionNumber(new ReleaseInfo { ProjectID = shop, ReleaseID = second.ReleaseID }));
            Assert.Equal("1.1", Business.GetPreviousVersionNumber(new ReleaseInfo { ProjectID = shop }));
            Assert.Equal("", Business.GetPreviousVersionNumber(new ReleaseInfo { ProjectID = shop, ReleaseID = first.ReleaseID }));

            // Logs the first release as applied to Test, so only it has status rows.
            Business.InsertReleaseAppliedStatusintoLogtable(new WindowsProjectInfo { ReleaseID = first.ReleaseID, EnvironmentID = environment, ServerName = "WEB01", Status = "Success" });
            DataTable applied = Business.GetReleaseAppliedStatus(first);
            Assert.Equal(new[] { "Test" }, Column(applied, "EnvironmentName"));
            Assert.Empty(Business.GetReleaseAppliedStatus(second).Rows);

            Assert.Equal(ReleaseInfo.ResponseCodeEnum.Success, Business.DeleteReleaseDetails(second).ResponseCode);
            // Deleting 1.1 makes 1.0 the latest again.
            Assert.Equal("1.0", Business.GetPreviousVersionNumber(new ReleaseInfo { ProjectID = shop }));
        }

        [Fact]
        public void DeploymentSettings()
        {
            int environment = SaveEnvironment(SaveProject("Shop").ProjectID, "Test").EnvironmentID;
            int web = SaveServer("WEB01").ServerID;
            int app = SaveServer("APP01").ServerID;
            ServerSettingInfo shopPool = SaveSetting(web, environment, "ShopPool");
            SaveSetting(web, environment, "ApiPool");
            // WEB01 holds ShopPool and ApiPool, APP01 only ApiPool, all in one environment.
            SaveSetting(app, environment, "ApiPool");

            Assert.Equal("/sites/ShopPool", Business.GetDeploymentSettings(new ServerSettingInfo { ServerSettingID = shopPool.ServerSettingID }).DeploymentPath);
            Assert.Equal(new[] { "ShopPool", "ApiPool" }, Column(Business.GetServDeploymentSettingsList(web, environment), "AppPoolName"));
            // Pools used in the environment but not by APP01: ShopPool only.
            Assert.Equal(new[] { "ShopPool" }, Column(Business.GetAppPoolsNotInCurrentServer(new ServerSettingInfo { ServerID = app, EnvironmentID = environment }), "AppPoolName"));

            Assert.Equal(ServerSettingInfo.ResponseCodeEnum.Success, Business.DeleteServDeploymentSettingDetails(shopPool).ResponseCode);
            // Once WEB01's ShopPool setting is deleted, APP01 already uses every remaining pool.
            Assert.Empty(Business.GetAppPoolsNotInCurrentServer(new ServerSettingInfo { ServerID = app, EnvironmentID = environment }).Rows);
        }

        [Fact]
        public void Email()
        {
            int shop = SaveProject("Shop").ProjectID;
            EmailDetailsInfo saved = Business.SaveEmailSettingDetails(new EmailDetailsInfo { ProjectID = shop, SmtpServer = "localhost", FromAddress = "a@shop", ToAddress = "b@shop" });
            Assert.Equal(EmailDetailsInfo.ResponseCodeEnum.Success, saved.ResponseCode);
            saved.ToAddress = "c@shop";
            // This second save must update the same row: a new row for the same project would be
            // refused, and the read below expects c@shop under the first id.
            Business.SaveEmailSettingDetails(saved);

            EmailDetailsInfo read = Business.GetEmailSettingDetails(new EmailDetailsInfo { ProjectID = shop });
            Assert.Equal((saved.SendEmailDetailID, "localhost", "c@shop"), (read.SendEmailDetailID, read.SmtpServer, read.ToAddress));
            // MailLogIDs 1 and 2 assume MailLog is empty when the test starts.
            Assert.Equal(1, Business.LogMailMessageInfoDetails("Deployed 1.0", "body"));
            Assert.Equal(2, Business.LogMailMessageInfoDetails("Deployed 1.1", "body"));
        }

        [Fact]
        public void TreeView()
        {
            int shop = SaveProject("Shop").ProjectID;
            int environment = SaveEnvironment(shop, "Test").EnvironmentID;
            SaveSetting(SaveServer("WEB01").ServerID, environment, "ShopPool");

            DataSet tree = Business.GetTreeViewData();
            Assert.Equal(new[] { "Shop" }, Column(tree.Tables["Projects"], "ProjectName"));
            // ProjectID and EnvironmentID come back as the ids' text and are what link the flat
            // tables.
            Assert.Equal(new[] { shop.ToString() }, Column(tree.Tables["Environments"], "ProjectID"));
            Assert.Equal(new[] { "WEB01" }, Column(tree.Tables["Servers"], "ServerName"));
            Assert.Equal(new[] { environment.ToString() }, Column(tree.Tables["Servers"], "EnvironmentID"));
        }

        [Fact]
        public void SaveAndDeleteReplies()
        {
            ProjectInfo shop = SaveProject("Shop");
            SaveProject("Crm");
            ProjectInfo taken = SaveProject("Shop");
            // A second Shop is refused: Failure, message Exists, and no ProjectID.
            Assert.Equal((ProjectInfo.ResponseCodeEnum.Failure, "Exists", 0), (taken.ResponseCode, taken.ResponseMessage, taken.ProjectID));
            // Renaming Shop to Crm clashes too, while resaving Shop unchanged passes because its
            // own row is left out of the check.
            ProjectInfo rename = Business.SaveProjectDetails(new ProjectInfo { ProjectID = shop.ProjectID, ProjectName = "Crm" });
            Assert.Equal("Exists", rename.ResponseMessage);
            Assert.Equal("Success", Business.SaveProjectDetails(shop).ResponseMessage);

            // No release 42 exists, so the update touches nothing and the reply carries the string
            // 0 as its message.
            ReleaseInfo missing = Business.SaveReleaseDetails(new ReleaseInfo { ReleaseID = 42, ProjectID = shop.ProjectID, VersionNumber = "1.0" });
            Assert.Equal((ReleaseInfo.ResponseCodeEnum.Failure, "0"), (missing.ResponseCode, missing.ResponseMessage));

            // Deleting a missing environment replies Failure with NOTFOUND.
            EnvironmentInfo gone = Business.DeleteEnvironmentDetails(new EnvironmentInfo { EnvironmentID = 42 });
            Assert.Equal((EnvironmentInfo.ResponseCodeEnum.Failure, "NOTFOUND"), (gone.ResponseCode, gone.ResponseMessage));
        }

        [Fact]
        public void DeletingAProjectTakesItsEnvironmentsAndReleases()
        {
            int shop = SaveProject("Shop").ProjectID;
            int crm = SaveProject("Crm").ProjectID;
            SaveEnvironment(shop, "Test");
            SaveEnvironment(crm, "Test");
            SaveRelease(shop, "1.0");
            SaveRelease(crm, "2.0");

            // Only the project is deleted here; the lists afterwards must still hold nothing of
            // Shop's environments or releases, just Crm's.
            Business.DeleteProjectDetails(new ProjectInfo { ProjectID = shop });
            Assert.Equal(new[] { "Crm" }, Column(Business.GetEnvironmentsList(), "ProjectName"));
            Assert.Equal(new[] { "2.0" }, Column(Business.GetServersAndReleasesList().Tables["Releases"], "VersionNumber"));
        }
    }
}
