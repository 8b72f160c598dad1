/*
 * The same GetPendingDownloads operation as IDFEExternal in the same namespace, but bound to the
 * PendingDownloads template without the v1 prefix.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Torritix.CDA.DigitalFulfillment.Contracts
{
    [ServiceContract(Namespace = "http://www.torritix.com/DFE")]
    public interface IDFEExternal2
    {
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PendingDownloads")]
        List<DigitalDownload> GetPendingDownloads(string ExternalID);
    }
}
