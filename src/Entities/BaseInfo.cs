namespace PELTANIX.VUE.DeploymentManager.Entities
{
    /// <summary>
    /// The reply that the business layer sets on every entity after a save or delete.
    /// </summary>
    public class BaseInfo
    {
        public enum ResponseCodeEnum { Success, Failure }

        public ResponseCodeEnum ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
    }
}
