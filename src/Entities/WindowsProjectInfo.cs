/*
 * Carries the inputs of the Windows deployment client's queries: which project, environment and
 * release, a log entry's server and status, and a system setting's type, name and value.
 */
namespace PELTANIX.VUE.DeploymentManager.Entities
{
    public class WindowsProjectInfo : BaseInfo
    {
        public int ProjectID { get; set; }
        public string ProjectName { get; set; }
        public int EnvironmentID { get; set; }
        public int ReleaseID { get; set; }
        public string ServerName { get; set; }
        public string Status { get; set; }
        public string SettingType { get; set; }
        public string SettingName { get; set; }
        public string SettingValue { get; set; }
    }
}
