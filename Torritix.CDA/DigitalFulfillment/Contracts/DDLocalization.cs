/*
 * A serializable pair of a culture string and a title string, listed in DigitalDownload.Locales.
 */
using System.Runtime.Serialization;

namespace Torritix.CDA.DigitalFulfillment.Contracts
{
    [DataContract(Namespace = "http://www.torritix.com/DFE")]
    public class DDLocalization
    {
        [DataMember]
        public string Culture { get; set; }
        [DataMember]
        public string LocalizedTitle { get; set; }
    }
}
