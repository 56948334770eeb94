/*
 * Holds a project's mail settings; SendEmailDetailID 0 asks the data layer to insert a new row.
 */
namespace PELTANIX.VUE.DeploymentManager.Entities
{
    public class EmailDetailsInfo : BaseInfo
    {
        public int SendEmailDetailID { get; set; }
        public int ProjectID { get; set; }
        public string SmtpServer { get; set; }
        public string FromAddress { get; set; }
        public string ToAddress { get; set; }
    }
}
