// Stand-in for the outside digital fulfillment service (IDFEExternal and IDFEExternal2): pending
// downloads by external ID and the metrics it was sent, held in memory.
namespace Torritix.Stubs
{
    using System.Collections.Generic;
    using System.ServiceModel;
    using Torritix.CDA.DigitalFulfillment.Contracts;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class FulfillmentService : IDFEExternal, IDFEExternal2
    {
        private readonly Dictionary<string, List<DigitalDownload>> pendingByExternalId =
            new Dictionary<string, List<DigitalDownload>>();

        public List<DFEMetric> ReceivedMetrics { get; } = new List<DFEMetric>();

        public void Add(string externalId, params DigitalDownload[] downloads)
        {
            List<DigitalDownload> list;
            if (!pendingByExternalId.TryGetValue(externalId, out list))
            {
                list = pendingByExternalId[externalId] = new List<DigitalDownload>();
            }

            list.AddRange(downloads);
        }

        public List<DigitalDownload> GetPendingDownloads(string ExternalID)
        {
            List<DigitalDownload> list;
            return pendingByExternalId.TryGetValue(ExternalID, out list) ? list : new List<DigitalDownload>();
        }

        public void SubmitMetrics(List<DFEMetric> Metrics)
        {
            ReceivedMetrics.AddRange(Metrics);
        }
    }
}
