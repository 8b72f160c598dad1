/*
 * A timestamped entitlement status keyed by a string EntitlementID, whereas EntitlementDTO.ID and
 * RequestDownload use int.
 */
using System;
using System.Runtime.Serialization;
using Torritix.CDA.Entitlement.Contracts.Enums;

namespace Torritix.CDA.Entitlement.Contracts.Models
{
    [DataContract]
    public class EntitlementStatusDTO
    {
        [DataMember]
        public string EntitlementID { get; set; }
        [DataMember]
        public EnumEntitlementStatus Status { get; set; }
        [DataMember]
        public DateTime TimeStamp { get; set; }
    }
}
