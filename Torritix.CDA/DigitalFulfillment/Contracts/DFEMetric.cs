/*
 * A data contract with no members, sent in lists to SubmitMetrics.
 */
using System.Runtime.Serialization;

namespace Torritix.CDA.DigitalFulfillment.Contracts
{
    [DataContract(Namespace = "http://www.torritix.com/DFE")]
    public class DFEMetric
    {
    }
}
