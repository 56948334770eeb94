/*
 * Sits between callers and DeploymentManagerData. Each public method creates a fresh
 * DeploymentManagerData, forwards its arguments to the data method of the same name, and then
 * either returns the result unchanged or turns a returned status string into ResponseCode and
 * ResponseMessage on the entity it was given. The saves for projects, environments, servers,
 * releases, deployment settings and email settings follow one pattern: "ALREADYEXISTS" becomes a
 * failure with message "Exists", a positive integer becomes the new record ID with success, and
 * zero or a negative number is kept as the failure message. The deletes and the two
 * WindowsProjectInfo writes instead compare the reply with a single success token. The class keeps
 * no fields, so calls share no state and may come in any order.
 */
using System;
using System.Data;
using PELTANIX.VUE.DeploymentManager.Entities;
using PELTANIX.VUE.DeploymentManager.Data;
using System.Xml.Linq;

namespace PELTANIX.VUE.DeploymentManager.Business
{
    /// <summary>
    /// Every method is an instance method but reads no instance state, so one instance can serve
    /// any number of calls, from any caller.
    /// </summary>
    public class DeploymentManagerBusiness
    {
        public DeploymentManagerBusiness() { }

        public DeploymentManagerBusiness(string instancename)
        {
        }


        /// <summary>
        /// The ProjectInfo is passed straight through, and the data layer's ProjectInfo is returned
        /// as is. No ResponseCode is set here, so any status on the result comes from the data
        /// layer.
        /// </summary>
        public ProjectInfo GetProjectDetails(ProjectInfo projectDetails)
        {
            // The catch only rethrows what the data layer raised, so callers see the same
            // exception type. Nothing is logged, wrapped or translated. Every method in this class
            // follows the same shape.
            try
            {
                // A new data object is made per call, and nothing is cached or reused between
                // calls.
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetProjectDetails(projectDetails);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }


        /// <summary>
        /// Saves the project and reports the outcome on the same ProjectInfo it returns. Example: a
        /// reply of "42" sets ProjectID to 42 and ResponseCode to Success. A reply of
        /// "AlreadyExists" in any casing gives Failure with message "Exists". A reply of "0" or
        /// "-1" gives Failure with that text as the message.
        /// </summary>
        public ProjectInfo SaveProjectDetails(ProjectInfo projectDetails)
        {
            try
            {
                string strReturnValue = string.Empty;
                DeploymentManagerData dmd = new DeploymentManagerData();
                strReturnValue = dmd.SaveProjectDetails(projectDetails);
                // The duplicate check must come before the integer conversion, because
                // Convert.ToInt32 on "ALREADYEXISTS" would throw a FormatException. If the data
                // layer returns null, ToUpper throws before any branch runs, and the exception
                // leaves through the catch.
                if (strReturnValue.ToUpper() == "ALREADYEXISTS")
                {
                    projectDetails.ResponseCode = ProjectInfo.ResponseCodeEnum.Failure;
                    projectDetails.ResponseMessage = "Exists";
                }
                else if (Convert.ToInt32(strReturnValue) > 0)
                {
                    projectDetails.ResponseCode = ProjectInfo.ResponseCodeEnum.Success;
                    // The reply is parsed a second time here, so the stored ID is the same
                    // positive value the check above accepted.
                    projectDetails.ProjectID = Convert.ToInt32(strReturnValue);
                    projectDetails.ResponseMessage = "Success";
                }
                else
                {
                    projectDetails.ResponseCode = ProjectInfo.ResponseCodeEnum.Failure;
                    // Reaching this branch means the reply parsed as zero or a negative integer,
                    // so the message holds that number as text, for example "0" or "-1".
                    projectDetails.ResponseMessage = strReturnValue; 
                }
            }
            catch (Exception eX)
            {
                throw eX;
            }
            // The entity is returned only after one of the branches has set ResponseCode, because
            // every exception leaves through the throw instead.
            return projectDetails;
        }

        /// <summary>
        /// Unlike the saves, success here is a fixed token rather than an ID. "success" in any
        /// casing sets Success. Every other string, including an empty one, is copied into
        /// ResponseMessage as the failure reason. ProjectID and the other fields stay as they were
        /// passed in.
        /// </summary>
        public ProjectInfo DeleteProjectDetails(ProjectInfo projectDetails)
        {
            try
            {
                string strReturnValue = string.Empty;
                DeploymentManagerData dmd = new DeploymentManagerData();
                strReturnValue = dmd.DeleteProjectDetails(projectDetails);
                if (strReturnValue.ToUpper() == "SUCCESS")
                {
                    projectDetails.ResponseCode = ProjectInfo.ResponseCodeEnum.Success;
                    // The message is normalised to lowercase "success", whatever casing came back
                    // from the data layer.
                    projectDetails.ResponseMessage = "success";
                }
                else
                {
                    projectDetails.ResponseCode = ProjectInfo.ResponseCodeEnum.Failure;
                    projectDetails.ResponseMessage = strReturnValue;
                }
            }
            catch (Exception eX)
            {
                throw eX;
            }
            return projectDetails;
        }

        /// <summary>
        /// The data layer's table is returned unchanged; the columns and row order are decided
        /// there.
        /// </summary>
        public DataTable GetProjectNames()
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetProjectNames();
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Takes no filter. The whole table comes from the data layer, with no rows added, removed
        /// or sorted here.
        /// </summary>
        public DataTable GetEnvironmentNames()
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetEnvironmentNames();
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Category is forwarded as given, including null or empty; no validation of it is done in
        /// this class.
        /// </summary>
        public DataTable GetServerType(string Category)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetServerType(Category);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Same three-way outcome as SaveProjectDetails, except that a positive reply is stored in
        /// EnvironmentID. For example, "7" gives Success with EnvironmentID 7.
        /// </summary>
        public EnvironmentInfo SaveEnvironmentDetails(EnvironmentInfo environmentInfo)
        {
            try
            {
                string strReturnValue = string.Empty;
                DeploymentManagerData dmd = new DeploymentManagerData();
                strReturnValue = dmd.SaveEnvironmentDetails(environmentInfo);
                // As with projects, the duplicate test has to come first so that "ALREADYEXISTS"
                // never reaches Convert.ToInt32.
                if (strReturnValue.ToUpper() == "ALREADYEXISTS")
                {
                    environmentInfo.ResponseCode = EnvironmentInfo.ResponseCodeEnum.Failure;
                    environmentInfo.ResponseMessage = "Exists";
                }
                else if (Convert.ToInt32(strReturnValue) > 0)
                {
                    environmentInfo.ResponseCode = EnvironmentInfo.ResponseCodeEnum.Success;
                    environmentInfo.EnvironmentID = Convert.ToInt32(strReturnValue);
                    environmentInfo.ResponseMessage = "Success";
                }
                else
                {
                    environmentInfo.ResponseCode = EnvironmentInfo.ResponseCodeEnum.Failure;
                    environmentInfo.ResponseMessage = strReturnValue;
                }
            }
            catch (Exception eX)
            {
                throw eX;
            }
            return environmentInfo;
        }
		
        /// <summary>
        /// Returns a single DataTable, passed through unchanged from the data layer.
        /// </summary>
        public DataTable GetProjectList()
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetProjectList();
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The result is a DataSet rather than a single table. Which tables it holds, and in what
        /// order, is decided by the data layer.
        /// </summary>
        public DataSet GetTreeViewData()
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetTreeViewData();
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The data layer's table is returned unchanged.
        /// </summary>
        public DataTable GetEnvironmentsList()
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetEnvironmentsList();
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Returns the data layer's EnvironmentInfo directly. No ResponseCode or ResponseMessage is
        /// set here.
        /// </summary>
        public EnvironmentInfo GetEnvironmentDetails(EnvironmentInfo environmentDetails)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetEnvironmentDetails(environmentDetails);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Success means the data layer replied "SUCCESS" in any casing. Any other reply, such as
        /// an error text, becomes the failure message unchanged.
        /// </summary>
        public EnvironmentInfo DeleteEnvironmentDetails(EnvironmentInfo environmentInfo)
        {
            try
            {
                string strReturnValue = string.Empty;
                DeploymentManagerData dmd = new DeploymentManagerData();
                strReturnValue = dmd.DeleteEnvironmentDetails(environmentInfo);
                if (strReturnValue.ToUpper() == "SUCCESS")
                {
                    environmentInfo.ResponseCode = EnvironmentInfo.ResponseCodeEnum.Success;
                    environmentInfo.ResponseMessage = "success";
                }
                else
                {
                    environmentInfo.ResponseCode = EnvironmentInfo.ResponseCodeEnum.Failure;
                    environmentInfo.ResponseMessage = strReturnValue;
                }
            }
            catch (Exception eX)
            {
                throw eX;
            }
            return environmentInfo;
        }

        /// <summary>
        /// The DataSet comes back exactly as the data layer built it; nothing here merges or splits
        /// its tables.
        /// </summary>
        public DataSet GetServersAndReleasesList()
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetServersAndReleasesList();
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Returns the data layer's ServerInfo without touching its response fields.
        /// </summary>
        public ServerInfo GetServerDetails(ServerInfo serverDetails)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetServerDetails(serverDetails);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Same outcome mapping as the other saves, with a positive reply stored in ServerID.
        /// "ALREADYEXISTS" is tested first so that it never reaches Convert.ToInt32.
        /// </summary>
        public ServerInfo SaveServerDetails(ServerInfo serverInfo)
        {
            try
            {
                string strReturnValue = string.Empty;
                DeploymentManagerData dmd = new DeploymentManagerData();
                strReturnValue = dmd.SaveServerDetails(serverInfo);
                if (strReturnValue.ToUpper() == "ALREADYEXISTS")
                {
                    serverInfo.ResponseCode = ServerInfo.ResponseCodeEnum.Failure;
                    serverInfo.ResponseMessage = "Exists";
                }
                else if (Convert.ToInt32(strReturnValue) > 0)
                {
                    serverInfo.ResponseCode = ServerInfo.ResponseCodeEnum.Success;
                    serverInfo.ServerID = Convert.ToInt32(strReturnValue);
                    serverInfo.ResponseMessage = "Success";
                }
                else
                {
                    serverInfo.ResponseCode = ServerInfo.ResponseCodeEnum.Failure;
                    serverInfo.ResponseMessage = strReturnValue;
                }
            }
            catch (Exception eX)
            {
                throw eX;
            }
            return serverInfo;
        }

        /// <summary>
        /// Same token test as the other deletes: only "success" in any casing counts as success,
        /// and any other reply is passed on as the failure message.
        /// </summary>
        public ServerInfo DeleteServerDetails(ServerInfo serverInfo)
        {
            try
            {
                string strReturnValue = string.Empty;
                DeploymentManagerData dmd = new DeploymentManagerData();
                strReturnValue = dmd.DeleteServerDetails(serverInfo);
                if (strReturnValue.ToUpper() == "SUCCESS")
                {
                    serverInfo.ResponseCode = ServerInfo.ResponseCodeEnum.Success;
                    serverInfo.ResponseMessage = "success";
                }
                else
                {
                    serverInfo.ResponseCode = ServerInfo.ResponseCodeEnum.Failure;
                    serverInfo.ResponseMessage = strReturnValue;
                }
            }
            catch (Exception eX)
            {
                throw eX;
            }
            return serverInfo;
        }

        /// <summary>
        /// Returns the data layer's ReleaseInfo directly. No status mapping is done, unlike
        /// SaveReleaseDetails.
        /// </summary>
        public ReleaseInfo GetReleaseDetails(ReleaseInfo releaseDetails)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetReleaseDetails(releaseDetails);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The version number comes back as a string and is neither parsed nor checked here, so an
        /// empty or null value reaches the caller unchanged.
        /// </summary>
        public string GetPreviousVersionNumber(ReleaseInfo releaseDetails)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetPreviousVersionNumber(releaseDetails);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Same outcome mapping as the other saves, with a positive reply stored in ReleaseID. For
        /// example, "15" gives Success with ReleaseID 15, and "0" gives Failure with message "0".
        /// </summary>
        public ReleaseInfo SaveReleaseDetails(ReleaseInfo releaseInfo)
        {
            try
            {
                string strReturnValue = string.Empty;
                DeploymentManagerData dmd = new DeploymentManagerData();
                strReturnValue = dmd.SaveReleaseDetails(releaseInfo);
                if (strReturnValue.ToUpper() == "ALREADYEXISTS")
                {
                    releaseInfo.ResponseCode = ReleaseInfo.ResponseCodeEnum.Failure;
                    releaseInfo.ResponseMessage = "Exists";
                }
                else if (Convert.ToInt32(strReturnValue) > 0)
                {
                    releaseInfo.ResponseCode = ReleaseInfo.ResponseCodeEnum.Success;
                    releaseInfo.ReleaseID = Convert.ToInt32(strReturnValue);
                    releaseInfo.ResponseMessage = "Success";
                }
                else
                {
                    releaseInfo.ResponseCode = ReleaseInfo.ResponseCodeEnum.Failure;
                    releaseInfo.ResponseMessage = strReturnValue;
                }
            }
            catch (Exception eX)
            {
                throw eX;
            }
            return releaseInfo;
        }

        /// <summary>
        /// Success depends only on the "SUCCESS" token. ReleaseID and the other fields are not
        /// cleared after a successful delete.
        /// </summary>
        public ReleaseInfo DeleteReleaseDetails(ReleaseInfo releaseInfo)
        {
            try
            {
                string strReturnValue = string.Empty;
                DeploymentManagerData dmd = new DeploymentManagerData();
                strReturnValue = dmd.DeleteReleaseDetails(releaseInfo);
                if (strReturnValue.ToUpper() == "SUCCESS")
                {
                    releaseInfo.ResponseCode = ReleaseInfo.ResponseCodeEnum.Success;
                    releaseInfo.ResponseMessage = "success";
                }
                else
                {
                    releaseInfo.ResponseCode = ReleaseInfo.ResponseCodeEnum.Failure;
                    releaseInfo.ResponseMessage = strReturnValue;
                }
            }
            catch (Exception eX)
            {
                throw eX;
            }
            return releaseInfo;
        }

        /// <summary>
        /// The whole ReleaseInfo is forwarded, so whichever fields the data layer reads must be
        /// filled in by the caller.
        /// </summary>
        public DataTable GetReleaseAppliedStatus(ReleaseInfo releaseInfo)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetReleaseAppliedStatus(releaseInfo);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The two IDs are passed in the order ServerID, then EnvironmentID. Because both are int,
        /// swapping them at a call site would still compile.
        /// </summary>
        public DataTable GetServDeploymentSettingsList(int ServerID, int EnvironmentID)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetServDeploymentSettingsList(ServerID,EnvironmentID);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Maps the reply the same way as the other deletes: "success" in any casing gives Success,
        /// and any other text becomes the failure message.
        /// </summary>
        public ServerSettingInfo DeleteServDeploymentSettingDetails(ServerSettingInfo servSettingInfo)
        {
            try
            {
                string strReturnValue = string.Empty;
                DeploymentManagerData dmd = new DeploymentManagerData();
                strReturnValue = dmd.DeleteServDeploymentSettingDetails(servSettingInfo);
                if (strReturnValue.ToUpper() == "SUCCESS")
                {
                    servSettingInfo.ResponseCode = ServerSettingInfo.ResponseCodeEnum.Success;
                    servSettingInfo.ResponseMessage = "success";
                }
                else
                {
                    servSettingInfo.ResponseCode = ServerSettingInfo.ResponseCodeEnum.Failure;
                    servSettingInfo.ResponseMessage = strReturnValue;
                }
            }
            catch (Exception eX)
            {
                throw eX;
            }
            return servSettingInfo;
        }

        /// <summary>
        /// Returns the data layer's ServerSettingInfo as is, with no status mapping.
        /// </summary>
        public ServerSettingInfo GetDeploymentSettings(ServerSettingInfo servSettingDetails)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetDeploymentSettings(servSettingDetails);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Same outcome mapping as the other saves, with a positive reply stored in
        /// ServerSettingID. A duplicate gives Failure with message "Exists".
        /// </summary>
        public ServerSettingInfo SaveDeploymentSettingDetails(ServerSettingInfo servSettingInfo)
        {
            try
            {
                string strReturnValue = string.Empty;
                DeploymentManagerData dmd = new DeploymentManagerData();
                strReturnValue = dmd.SaveDeploymentSettingDetails(servSettingInfo);
                if (strReturnValue.ToUpper() == "ALREADYEXISTS")
                {
                    servSettingInfo.ResponseCode = ServerSettingInfo.ResponseCodeEnum.Failure;
                    servSettingInfo.ResponseMessage = "Exists";
                }
                else if (Convert.ToInt32(strReturnValue) > 0)
                {
                    servSettingInfo.ResponseCode = ServerSettingInfo.ResponseCodeEnum.Success;
                    servSettingInfo.ServerSettingID = Convert.ToInt32(strReturnValue);
                    servSettingInfo.ResponseMessage = "Success";
                }
                else
                {
                    servSettingInfo.ResponseCode = ServerSettingInfo.ResponseCodeEnum.Failure;
                    servSettingInfo.ResponseMessage = strReturnValue;
                }
            }
            catch (Exception eX)
            {
                throw eX;
            }
            return servSettingInfo;
        }

        /// <summary>
        /// EnvironmentId arrives as a string, not an int, and is forwarded without parsing or
        /// trimming.
        /// </summary>
        public DataTable GetServersNotInEnvironmentId(string EnvironmentId)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetServersNotInEnvironmentId(EnvironmentId);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The ServerSettingInfo is forwarded whole; this layer reads none of its fields.
        /// </summary>
        public DataTable GetAppPoolsNotInCurrentServer(ServerSettingInfo ServerSettingresInfo)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetAppPoolsNotInCurrentServer(ServerSettingresInfo);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Returns the data layer's EmailDetailsInfo directly, with no status mapping.
        /// </summary>
        public EmailDetailsInfo GetEmailSettingDetails(EmailDetailsInfo emailSettingDetails)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetEmailSettingDetails(emailSettingDetails);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Same outcome mapping as the other saves, with a positive reply stored in
        /// SendEmailDetailID. Zero or a negative reply leaves that ID as passed in and sets
        /// Failure.
        /// </summary>
        public EmailDetailsInfo SaveEmailSettingDetails(EmailDetailsInfo emailDetailsInfo)
        {
            try
            {
                string strReturnValue = string.Empty;
                DeploymentManagerData dmd = new DeploymentManagerData();
                strReturnValue = dmd.SaveEmailSettingDetails(emailDetailsInfo);
                if (strReturnValue.ToUpper() == "ALREADYEXISTS")
                {
                    emailDetailsInfo.ResponseCode = EmailDetailsInfo.ResponseCodeEnum.Failure;
                    emailDetailsInfo.ResponseMessage = "Exists";
                }
                else if (Convert.ToInt32(strReturnValue) > 0)
                {
                    emailDetailsInfo.ResponseCode = EmailDetailsInfo.ResponseCodeEnum.Success;
                    emailDetailsInfo.SendEmailDetailID = Convert.ToInt32(strReturnValue);
                    emailDetailsInfo.ResponseMessage = "Success";
                }
                else
                {
                    emailDetailsInfo.ResponseCode = EmailDetailsInfo.ResponseCodeEnum.Failure;
                    emailDetailsInfo.ResponseMessage = strReturnValue;
                }
            }
            catch (Exception eX)
            {
                throw eX;
            }
            return emailDetailsInfo;
        }

        /// <summary>
        /// The remaining WindowsProjectInfo reads forward the same entity and return the data
        /// layer's table or set unchanged. None of them sets ResponseCode.
        /// </summary>
        public DataTable GetWindowsProjectDetails(WindowsProjectInfo windowsProjectInfo)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetWindowsProjectDetails(windowsProjectInfo);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The result is a DataSet, so callers read its tables in the layout the data layer
        /// chooses.
        /// </summary>
        public DataSet GetWindowsSupportRules(WindowsProjectInfo windowsProjectInfo)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetWindowsSupportRules(windowsProjectInfo);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The DataSet is passed through untouched from the data layer.
        /// </summary>
        public DataSet GetWindowsProjectReleaseDetails(WindowsProjectInfo windowsProjectInfo)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetWindowsProjectReleaseDetails(windowsProjectInfo);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }
        
        /// <summary>
        /// Returns a single DataTable from the data layer without filtering.
        /// </summary>
        public DataTable GetWindowsProjectReleaseAndDeploySettings(WindowsProjectInfo windowsProjectInfo)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetWindowsProjectReleaseAndDeploySettings(windowsProjectInfo);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The DataSet is passed through untouched from the data layer.
        /// </summary>
        public DataSet GetWindowsDeploymentSystemSettings(WindowsProjectInfo windowsProjectInfo)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetWindowsDeploymentSystemSettings(windowsProjectInfo);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The data layer's table is returned unchanged.
        /// </summary>
        public DataTable GetWindowsProjectReleaseToDeployDetails(WindowsProjectInfo windowsProjectInfo)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetWindowsProjectReleaseToDeployDetails(windowsProjectInfo);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Here success is signalled by the string "TRUE" in any casing, not by "SUCCESS" or by an
        /// ID. On success the message is set to uppercase "TRUE"; otherwise the raw reply is kept
        /// as the message.
        /// </summary>
        public WindowsProjectInfo InsertReleaseAppliedStatusintoLogtable(WindowsProjectInfo windowsProjectInfo)
        {
            try
            {
                string strReturnValue = string.Empty;
                DeploymentManagerData dmd = new DeploymentManagerData();
                strReturnValue = dmd.InsertReleaseAppliedStatusintoLogtable(windowsProjectInfo);
                if (strReturnValue.ToUpper() == "TRUE")
                {
                    windowsProjectInfo.ResponseCode = WindowsProjectInfo.ResponseCodeEnum.Success;
                    windowsProjectInfo.ResponseMessage = "TRUE";
                }
                else
                {
                    windowsProjectInfo.ResponseCode = WindowsProjectInfo.ResponseCodeEnum.Failure;
                    windowsProjectInfo.ResponseMessage = strReturnValue;
                }
            }
            catch (Exception eX)
            {
                throw eX;
            }
            return windowsProjectInfo;
        }

        /// <summary>
        /// Returns the literal "true" whenever the data call finishes without throwing. Nothing
        /// from the data call is read, so callers see a failure only as an exception.
        /// </summary>
        public string UpdateEndpointAddressDetails(string endpointdetails)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                dmd.UpdateEndpointAddressDetails(endpointdetails);
            }
            catch (Exception eX)
            {
                throw eX;
            }
            return "true";
        }

        /// <summary>
        /// The data layer's table is returned unchanged.
        /// </summary>
        public DataTable GetWindowsSupportRulesSystemSettings(WindowsProjectInfo windowsProjectInfo)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetWindowsSupportRulesSystemSettings(windowsProjectInfo);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The data layer's table is returned unchanged.
        /// </summary>
        public DataTable GetWindowsPrechecks(WindowsProjectInfo windowsProjectInfo)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetWindowsPrechecks(windowsProjectInfo);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }
        
        /// <summary>
        /// The data layer's table is returned unchanged.
        /// </summary>
        public DataTable GetWindowsRefreshLibraries(WindowsProjectInfo windowsProjectInfo)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetWindowsRefreshLibraries(windowsProjectInfo);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// Both strings are forwarded unchanged. The returned int comes straight from the data
        /// layer, with no check or mapping here.
        /// </summary>
        public int LogMailMessageInfoDetails(string emailMessageAsString, string bodyData)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.LogMailMessageInfoDetails(emailMessageAsString, bodyData);
                
            }
            catch (Exception eX)
            {
                throw eX;
            }
            
        }

        /// <summary>
        /// Uses the same "TRUE" test as InsertReleaseAppliedStatusintoLogtable. A reply such as
        /// "false" or an error text sets Failure and becomes the message.
        /// </summary>
        public WindowsProjectInfo DbSystemTableInsertUpdate(WindowsProjectInfo windowsProjectInfo)
        {
            try
            {
                string strReturnValue = string.Empty;
                DeploymentManagerData dmd = new DeploymentManagerData();
                strReturnValue = dmd.DbSystemTableInsertUpdate(windowsProjectInfo);
                if (strReturnValue.ToUpper() == "TRUE")
                {
                    windowsProjectInfo.ResponseCode = WindowsProjectInfo.ResponseCodeEnum.Success;
                    windowsProjectInfo.ResponseMessage = "TRUE";
                }
                else
                {
                    windowsProjectInfo.ResponseCode = WindowsProjectInfo.ResponseCodeEnum.Failure;
                    windowsProjectInfo.ResponseMessage = strReturnValue;
                }
            }
            catch (Exception eX)
            {
                throw eX;
            }
            return windowsProjectInfo;
        }

        #region GetXMLData for EntityBuilder
        /// <summary>
        /// GetSystemData takes an XElement, the same type GetSystemDataSource returns. This is the
        /// only method in the class that accepts one.
        /// </summary>
        public DataSet GetEntityData()
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetEntityData();
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The XElement is returned as the data layer built it; it is not parsed or checked here.
        /// </summary>
        public XElement GetSystemDataSource()
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetSystemDataSource();
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The XElement is forwarded without inspection, and the resulting DataSet is returned
        /// unchanged.
        /// </summary>
        public DataSet GetSystemData(XElement xeSystemSource)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetSystemData(xeSystemSource);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The id string, byte array and source text are forwarded as given. Nothing is returned,
        /// so a failure shows only as an exception.
        /// </summary>
        public void SaveAssembly(string intAssemblyId, byte[] bytesCustomEntity, string strCsCode)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                dmd.SaveAssembly(intAssemblyId, bytesCustomEntity, strCsCode);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }
        /// <summary>
        /// The XML arrives as a string and is neither parsed nor checked here. Nothing is returned,
        /// so only an exception signals a failure.
        /// </summary>
        public void SaveEntityClass(string strXml)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                dmd.SaveEntityClass(strXml);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// The data layer's table is returned unchanged.
        /// </summary>
        public DataTable GetRefreshLibEnvDetails(WindowsProjectInfo windowsProjectInfo)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetRefreshLibEnvDetails(windowsProjectInfo);
            }
            catch (Exception eX)
            {
                throw eX;
            }
        }

        /// <summary>
        /// IMPLName is forwarded as given, and the resulting table is returned without filtering.
        /// </summary>
        public DataTable GetPSspecificChangesFromBaseline(string IMPLName)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetPSspecificChangesFromBaseline(IMPLName);
            }
            catch (Exception eX)
            {
                throw eX;
            }

        }

        /// <summary>
        /// The version name is forwarded as given, including null or empty, and the data layer's
        /// table is returned unchanged.
        /// </summary>
        public DataTable GetBaselineScriptLogDetails(string baselineVersionName)
        {
            try
            {
                DeploymentManagerData dmd = new DeploymentManagerData();
                return dmd.GetBaselineScriptLogDetails(baselineVersionName);
            }
            catch (Exception eX)
            {
                throw eX;
            }
            
        }
        #endregion

     


    }
}
