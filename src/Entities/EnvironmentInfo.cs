/*
 * An environment of a project; EnvironmentID 0 saves it as new.
 */
namespace PELTANIX.VUE.DeploymentManager.Entities
{
    public class EnvironmentInfo : BaseInfo
    {
        public int EnvironmentID { get; set; }
        public int ProjectID { get; set; }
        public string EnvironmentName { get; set; }
    }
}
