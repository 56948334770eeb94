/*
 * A project's release version and path; ReleaseID 0 saves new and reads the latest.
 */
namespace PELTANIX.VUE.DeploymentManager.Entities
{
    public class ReleaseInfo : BaseInfo
    {
        public int ReleaseID { get; set; }
        public int ProjectID { get; set; }
        public string VersionNumber { get; set; }
        public string ReleasePath { get; set; }
    }
}
