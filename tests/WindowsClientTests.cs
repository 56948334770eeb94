/*
 * Tests the queries and writes used by the Windows client: project and release listings, which
 * releases still need deploying, deployment settings per environment, and system settings stored
 * by type. Every test starts from the same seed: project Shop with environments Test and Live and
 * releases 1.0 and 1.1. A second project, Crm, has a Test environment with the same name as
 * Shop's, so the results show whether the queries keep to Shop.
 */
using System.Data;
using PELTANIX.VUE.DeploymentManager.Entities;
using Xunit;

namespace PELTANIX.VUE.DeploymentManager.Tests
{
    public class WindowsClientTests : DatabaseTest
    {
        /// <summary>
        /// Generated keys of the seed rows; first and second are the release IDs for versions 1.0
        /// and 1.1.
        /// </summary>
        private readonly int shop, test, live, first, second;

        public WindowsClientTests()
        {
            shop = SaveProject("Shop").ProjectID;
            test = SaveEnvironment(shop, "Test").EnvironmentID;
            live = SaveEnvironment(shop, "Live").EnvironmentID;
            SaveEnvironment(SaveProject("Crm").ProjectID, "Test");
            first = SaveRelease(shop, "1.0").ReleaseID;
            second = SaveRelease(shop, "1.1").ReleaseID;
        }

        /// <summary>
        /// Records a deployment of a release to an environment on WEB01; the status text decides
        /// whether the release counts as applied there.
        /// </summary>
        private WindowsProjectInfo Log(int releaseId, int environmentId, string status)
        {
            return Business.InsertReleaseAppliedStatusintoLogtable(new WindowsProjectInfo
            {
                ReleaseID = releaseId, EnvironmentID = environmentId, ServerName = "WEB01", Status = status
            });
        }

        [Fact]
        public void ProjectAndReleaseDetails()
        {
            DataTable project = Business.GetWindowsProjectDetails(new WindowsProjectInfo { ProjectName = "Shop" });
            // Only Shop's environments come back, sorted by name, and each row repeats the project
            // name; Crm's Test is absent.
            Assert.Equal(new[] { "Live", "Test" }, Column(project, "EnvironmentName"));
            Assert.Equal(new[] { "Shop", "Shop" }, Column(project, "ProjectName"));

            Log(first, test, "Success");
            Log(first, live, "Success");
            // Releases lists every release of the project, while AppliedReleases holds only those
            // logged in the requested environment.
            DataSet releases = Business.GetWindowsProjectReleaseDetails(new WindowsProjectInfo { ProjectID = shop, EnvironmentID = test });
            Assert.Equal(new[] { "1.0", "1.1" }, Column(releases.Tables["Releases"], "VersionNumber"));
            Assert.Equal(new[] { "1.0" }, Column(releases.Tables["AppliedReleases"], "VersionNumber"));
        }

        [Fact]
        public void ReleasesToDeployDropOnlyAfterASuccessInTheEnvironment()
        {
            // Upper-case SUCCESS still counts as a success, and the insert reports Success with
            // the message TRUE.
            WindowsProjectInfo logged = Log(first, test, "SUCCESS");
            Assert.Equal((WindowsProjectInfo.ResponseCodeEnum.Success, "TRUE"), (logged.ResponseCode, logged.ResponseMessage));
            Log(second, test, "Failed");
            Log(second, live, "Success");

            WindowsProjectInfo request = new WindowsProjectInfo { ProjectID = shop, EnvironmentID = test };
            // 1.0 is gone after its success in Test; 1.1 stays because it failed in Test, and its
            // success in Live does not count here.
            Assert.Equal(new[] { "1.1" }, Column(Business.GetWindowsProjectReleaseToDeployDetails(request), "VersionNumber"));
        }

        [Fact]
        public void DeploySettingsOfTheEnvironment()
        {
            int web = SaveServer("WEB01").ServerID;
            SaveSetting(web, test, "ShopPool");
            SaveSetting(SaveServer("APP01").ServerID, test, "ApiPool");
            SaveSetting(web, live, "LivePool");

            DataTable release = Business.GetWindowsProjectReleaseAndDeploySettings(new WindowsProjectInfo { ReleaseID = second, EnvironmentID = test });
            // Only the Test settings come back, one row per server sorted by server name, each
            // paired with the requested release's version.
            Assert.Equal(new[] { "APP01", "WEB01" }, Column(release, "ServerName"));
            Assert.Equal(new[] { "1.1", "1.1" }, Column(release, "VersionNumber"));

            DataTable refresh = Business.GetRefreshLibEnvDetails(new WindowsProjectInfo { EnvironmentID = test });
            // LivePool is left out because it belongs to the other environment.
            Assert.Equal(new[] { "ApiPool", "ShopPool" }, Column(refresh, "AppPoolName"));
            Assert.Equal(new[] { "Test", "Test" }, Column(refresh, "EnvironmentName"));
        }

        [Fact]
        public void SystemSettingsByTypeAndEnvironment()
        {
            // Each type gets two saves under the same name in Test and one in Live; the queries
            // below expect only the second value, so a save for an existing type, name and
            // environment overwrites the stored value.
            foreach (string type in new[] { "Deployment", "SupportRule", "SupportRuleSetting", "Precheck", "RefreshLibrary" })
            {
                Save(test, type, type + "Name", "first");
                Save(test, type, type + "Name", type + "Value");
                Save(live, type, type + "Name", "other environment");
            }
            Business.UpdateEndpointAddressDetails("http://localhost:1/old");
            // The endpoint update returns the string true, and only the latest address is kept.
            Assert.Equal("true", Business.UpdateEndpointAddressDetails("http://localhost:1/deploy"));

            WindowsProjectInfo request = new WindowsProjectInfo { ProjectID = shop, EnvironmentID = test };
            DataSet deployment = Business.GetWindowsDeploymentSystemSettings(request);
            Assert.Equal(new[] { "DeploymentValue" }, Column(deployment.Tables["SystemSettings"], "SettingValue"));
            Assert.Equal(new[] { "http://localhost:1/deploy" }, Column(deployment.Tables["Endpoint"], "SettingValue"));
            DataSet rules = Business.GetWindowsSupportRules(request);
            Assert.Equal(new[] { "SupportRuleValue" }, Column(rules.Tables["SupportRules"], "SettingValue"));
            Assert.Equal(new[] { "SupportRuleSettingValue" }, Column(rules.Tables["SupportRuleSettings"], "SettingValue"));
            // This query returns the SupportRuleSetting rows, not the SupportRule ones.
            Assert.Equal(new[] { "SupportRuleSettingName" }, Column(Business.GetWindowsSupportRulesSystemSettings(request), "SettingName"));
            Assert.Equal(new[] { "PrecheckValue" }, Column(Business.GetWindowsPrechecks(request), "SettingValue"));
            Assert.Equal(new[] { "RefreshLibraryValue" }, Column(Business.GetWindowsRefreshLibraries(request), "SettingValue"));
        }

        private void Save(int environmentId, string type, string name, string value)
        {
            WindowsProjectInfo saved = Business.DbSystemTableInsertUpdate(new WindowsProjectInfo
            {
                ProjectID = shop, EnvironmentID = environmentId, SettingType = type, SettingName = name, SettingValue = value
            });
            Assert.Equal((WindowsProjectInfo.ResponseCodeEnum.Success, "TRUE"), (saved.ResponseCode, saved.ResponseMessage));
        }
    }
}
