/*
 * A data contract enum returned by GetHasWork; its values start at 1 and skip 4, so Both is 5.
 */
using System.Runtime.Serialization;

namespace Torritix.CDA.ClientServices.Contracts
{
    [DataContract(Namespace="http://www.torritix.com/Client")]
    public enum WorkPendingEnum
    {
        [EnumMember]
        None = 1,
        [EnumMember]
        Entitlements = 2,
        [EnumMember]
        Downloads = 3,
        [EnumMember]
        Both = 5

    }
}
