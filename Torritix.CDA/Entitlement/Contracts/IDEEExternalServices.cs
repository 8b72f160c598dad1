/*
 * An entitlement REST contract whose operations are all GETs, binding their arguments from
 * query-string variables in each URI template. Callers can list an asset's entitlements, request a
 * download, and report progress with EnumDownloadStatus.
 */
using System;
using System.Collections.Generic;
using Torritix.CDA.Entitlement.Contracts;
using System.ServiceModel;
using System.ServiceModel.Web;
using Torritix.CDA.Entitlement.Contracts.Enums;
using Torritix.CDA.Entitlement.Contracts.Models;
namespace Torritix.CDA.Entitlement.Contracts
{
    /// <summary>
    /// No Namespace is set here, so the contract uses the WCF default namespace.
    /// </summary>
    [ServiceContract]
    public interface IDEEExternalServices
    {       
        [OperationContract]
        [WebGet(UriTemplate = "v1/GetEntitlements?AId={AssetID}")]
        List<EntitlementDTO> GetEntitlements(string AssetID);
      
        [OperationContract]
        [WebGet(UriTemplate = "v1/RequestDownload?AId={AssetID}&EID={EntitlementID}")]
        EnumRequestStatus RequestDownload(string AssetID, int EntitlementID);
      
        [OperationContract]
        [WebGet(UriTemplate = "v1/UpdateDownloadStatus?AId={AssetID}&EID={EntitlementID}&Status={status}")]
        bool UpdateDownloadStatus(string AssetID, int EntitlementID, EnumDownloadStatus status);

        [OperationContract]
        [WebGet(UriTemplate = "v1/FIM_Ping")]
        string FIM_Ping();
    }
}
