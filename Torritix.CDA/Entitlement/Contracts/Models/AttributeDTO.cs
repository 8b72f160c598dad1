/*
 * A name-value pair with a Required flag, listed in EntitlementDTO.Attributes; Required is false
 * when unset.
 */
using System.Runtime.Serialization;

namespace Torritix.CDA.Entitlement.Contracts.Models
{
    [DataContract]
    public class AttributeDTO
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public bool Required { get; set; }
    }
}
