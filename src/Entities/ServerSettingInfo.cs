/*
 * Ties a server to an environment with an app pool and deployment path, once per server,
 * environment and pool.
 */
namespace PELTANIX.VUE.DeploymentManager.Entities
{
    public class ServerSettingInfo : BaseInfo
    {
        public int ServerSettingID { get; set; }
        public int ServerID { get; set; }
        public int EnvironmentID { get; set; }
        public string AppPoolName { get; set; }
        public string DeploymentPath { get; set; }
    }
}
