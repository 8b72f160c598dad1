/*
 * A WCF contract whose one operation accepts a raw log stream as its request body; WebInvoke
 * without a Method defaults to POST.
 */
using System;
using System.ServiceModel;
using System.IO;
using System.ServiceModel.Web;

namespace Torritix.CDA.ClientServices.Contracts
{
    [ServiceContract(Namespace = "http://www.torritix.com/Client")]
    public interface ILoggingService
    {
        [OperationContract]
        [WebInvoke(UriTemplate = "v1/Client/Log")] 
        void SendLog(Stream log);
    }
}
