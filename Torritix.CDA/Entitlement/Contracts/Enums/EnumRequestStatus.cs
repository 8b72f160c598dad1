/*
 * The result of RequestDownload. Success has value 0, so an unset value reads as Success; the
 * other six members are the non-success outcomes.
 */
using System.Runtime.Serialization;

namespace Torritix.CDA.Entitlement.Contracts.Enums
{
    [DataContract(Name = "http://www.torritix.com/EnumRequestStatus")]
    public enum EnumRequestStatus
    {
        [EnumMember]
        Success,
        [EnumMember]
        PackageNotFound,
        [EnumMember]
        SystemError,
        [EnumMember]
        AssetIDNotFound,
        [EnumMember]
        AssetIDNotVerfied,
        [EnumMember]
        MaxDownloadReached,
        [EnumMember]
        AssetExpired

    }
}
