/*
 * A project's name and description; ProjectID 0 saves it as new.
 */
namespace PELTANIX.VUE.DeploymentManager.Entities
{
    public class ProjectInfo : BaseInfo
    {
        public int ProjectID { get; set; }
        public string ProjectName { get; set; }
        public string Description { get; set; }
    }
}
