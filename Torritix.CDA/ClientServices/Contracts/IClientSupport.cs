/*
 * A WCF REST contract for client machines. The two GET operations take their argument from the
 * query string in their URI template. The POST operation, QueueClientBits, takes the client ID
 * from the request body.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Linq.Expressions;

namespace Torritix.CDA.ClientServices.Contracts
{
    [ServiceContract(Namespace = "http://www.torritix.com/Client")]
    public interface IClientSupport
    {
        [OperationContract]
        [WebGet(UriTemplate = "v1/Client/Config?r={Region}")]
        string GetRegionalConfig(string Region);

        [OperationContract]
        [WebGet(UriTemplate = "v1/Client/Work?c={ClientID}")]
        WorkPendingEnum GetHasWork(string ClientID);

        [OperationContract]
        [WebInvoke(Method = "POST",UriTemplate = "v1/Client/Update")]
        void QueueClientBits(string ClientID);
    }
}
