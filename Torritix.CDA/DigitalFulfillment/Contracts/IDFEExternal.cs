/*
 * A contract for fetching pending downloads by external ID and for posting metrics. Both
 * operations are POST, so ExternalID and Metrics travel in the request body rather than the URI.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Torritix.CDA.DigitalFulfillment.Contracts
{
    [ServiceContract(Namespace="http://www.torritix.com/DFE")]
    public interface IDFEExternal
    {
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="v1/PendingDownloads")]
        List<DigitalDownload> GetPendingDownloads(string ExternalID);

        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="v1/Metrics")]
        void SubmitMetrics(List<DFEMetric> Metrics);
    }
}
