/*
 * A serializable pair of two strings, a type and an attribute, carried in
 * DigitalDownload.SecurityAttributes.
 */
using System.Runtime.Serialization;

namespace Torritix.CDA.DigitalFulfillment.Contracts
{
    [DataContract(Namespace = "http://www.torritix.com/DFE")]
    public class DDSecurityAttribute
    {
        [DataMember]
        public string SecurityType { get; set; }
        [DataMember]
        public string SecurityAttribute { get; set; }
    }
}
