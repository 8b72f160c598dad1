/*
 * The enum behind DigitalDownload.Category; its members take implicit values 0 to 2, so an unset
 * Category reads as Software.
 */
using System.Runtime.Serialization;

namespace Torritix.CDA.DigitalFulfillment.Contracts
{
    [DataContract(Namespace = "http://www.torritix.com/DFE")]
    public enum DownloadCategory
    {
        [EnumMember]
        Software,
        [EnumMember]
        Client,
        [EnumMember]
        Wallpaper
    }
}
