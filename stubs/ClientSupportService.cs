// Stand-in for the outside client support service (IClientSupport and ILoggingService): config by
// region, pending work by client and the logs it received, held in memory.
namespace Torritix.Stubs
{
    using System.Collections.Generic;
    using System.IO;
    using System.ServiceModel;
    using Torritix.CDA.ClientServices.Contracts;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ClientSupportService : IClientSupport, ILoggingService
    {
        private readonly Dictionary<string, string> configByRegion = new Dictionary<string, string>();
        private readonly HashSet<string> clientsWithEntitlements = new HashSet<string>();
        private readonly HashSet<string> clientsWithDownloads = new HashSet<string>();

        public List<string> ReceivedLogs { get; } = new List<string>();

        public void SetRegionalConfig(string region, string config)
        {
            configByRegion[region] = config;
        }

        public void AddPendingEntitlements(string clientId)
        {
            clientsWithEntitlements.Add(clientId);
        }

        public string GetRegionalConfig(string Region)
        {
            string config;
            return configByRegion.TryGetValue(Region, out config) ? config : null;
        }

        public WorkPendingEnum GetHasWork(string ClientID)
        {
            var entitlements = clientsWithEntitlements.Contains(ClientID);
            var downloads = clientsWithDownloads.Contains(ClientID);
            if (entitlements && downloads)
            {
                return WorkPendingEnum.Both;
            }

            return entitlements ? WorkPendingEnum.Entitlements : downloads ? WorkPendingEnum.Downloads : WorkPendingEnum.None;
        }

        public void QueueClientBits(string ClientID)
        {
            clientsWithDownloads.Add(ClientID);
        }

        public void SendLog(Stream log)
        {
            using (var reader = new StreamReader(log))
            {
                ReceivedLogs.Add(reader.ReadToEnd());
            }
        }
    }
}
