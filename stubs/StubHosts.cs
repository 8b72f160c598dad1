// Opens the stand-ins for the outside REST services on this machine, one WebServiceHost per
// contract at "{baseAddress}{contract name}/", and makes a client channel to that address.
namespace Torritix.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Web;

    public static class StubHosts
    {
        public static List<WebServiceHost> Open(string baseAddress, params object[] services)
        {
            var hosts = new List<WebServiceHost>();
            foreach (var service in services)
            {
                foreach (var contract in service.GetType().GetInterfaces())
                {
                    if (!contract.IsDefined(typeof(ServiceContractAttribute), false))
                    {
                        continue;
                    }

                    var host = new WebServiceHost(service, new Uri(baseAddress + contract.Name + "/"));
                    host.AddServiceEndpoint(contract, new WebHttpBinding(), string.Empty);
                    host.Open();
                    hosts.Add(host);
                }
            }

            return hosts;
        }

        public static T Connect<T>(string baseAddress) where T : class
        {
            return new WebChannelFactory<T>(new WebHttpBinding(), new Uri(baseAddress + typeof(T).Name + "/")).CreateChannel();
        }
    }
}
