/*
 * A pair of device ID and device type strings, listed in EntitlementDTO.Bindings.
 */
using System.Runtime.Serialization;

namespace Torritix.CDA.Entitlement.Contracts.Models
{
    [DataContract]
    public class BindingDTO
    {
        [DataMember]
        public string DeviceID { get; set; }

        [DataMember]
        public string DeviceType { get; set; }
    }
}
