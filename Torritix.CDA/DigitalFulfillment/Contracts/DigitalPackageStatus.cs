/*
 * A data contract enum numbered from 1, so a default of 0 matches no member.
 */
using System.Runtime.Serialization;

namespace Torritix.CDA.DigitalFulfillment.Contracts
{
    [DataContract(Namespace = "http://www.torritix.com/DFE")]
    public enum DigitalPackageStatus
    {
        [EnumMember]
        New = 1,
        [EnumMember]
        Active = 2,
        [EnumMember]
        Inactive = 3
    }
}
