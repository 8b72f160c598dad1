/*
 * Download and install progress, reported through UpdateDownloadStatus and held in EntitlementDTO
 * and EntitlementDeviceStatusDTO. Values run explicitly from 0 to 6, so an unset status reads as
 * PendingDownload.
 */
using System.Runtime.Serialization;

namespace Torritix.CDA.Entitlement.Contracts.Enums
{
    [DataContract(Name = "http://www.torritix.com/EnumDownloadStatus")]
    public enum EnumDownloadStatus
    {
        [EnumMember]
        PendingDownload = 0,
        [EnumMember]
        DownloadinProgress = 1,
        [EnumMember]
        DownloadedWithoutError = 2,
        [EnumMember]
        DownloadedWithError = 3,
        [EnumMember]
        InstallinginProgress = 4,
        [EnumMember]
        InstalledWithError = 5,
        [EnumMember]
        InstalledWithoutError = 6
    }
}
