/*
 * A timestamped download status for one entitlement-device ID string; TimeStamp is
 * DateTime.MinValue when unset.
 */
using System;
using System.Runtime.Serialization;
using Torritix.CDA.Entitlement.Contracts.Enums;

namespace Torritix.CDA.Entitlement.Contracts.Models
{
    [DataContract]
    public class EntitlementDeviceStatusDTO
    {
        [DataMember]
        public string EntitlementDeviceID { get; set; }
        [DataMember]
        public EnumDownloadStatus Status { get; set; }
        [DataMember]
        public DateTime TimeStamp { get; set; }
    }
}
