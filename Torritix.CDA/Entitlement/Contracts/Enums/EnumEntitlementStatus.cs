/*
 * The entitlement state used by EntitlementDTO and EntitlementStatusDTO; its implicit values run 0
 * to 6, so an unset Status reads as Active.
 */
using System.Runtime.Serialization;

namespace Torritix.CDA.Entitlement.Contracts.Enums
{
    [DataContract(Name = "http://www.torritix.com/EnumEntitlementStatus")]
    public enum EnumEntitlementStatus
    {
        [EnumMember]
        Active,
        [EnumMember]
        Cancelled,
        [EnumMember]
        Credited,
        [EnumMember]
        Upgraded,
        [EnumMember]
        StopShip,
        [EnumMember]
        WorkInProcess,
        [EnumMember]
        All
    }
}
