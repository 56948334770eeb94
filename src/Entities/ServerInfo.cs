/*
 * A server and its type; ServerName must be unique when saved.
 */
namespace PELTANIX.VUE.DeploymentManager.Entities
{
    public class ServerInfo : BaseInfo
    {
        public int ServerID { get; set; }
        public string ServerName { get; set; }
        public int ServerTypeID { get; set; }
    }
}
