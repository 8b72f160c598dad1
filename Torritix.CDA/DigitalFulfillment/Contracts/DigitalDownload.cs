/*
 * Describes one package returned in lists by the pending-download operations. Scalar fields
 * identify, describe and size the package. Four lists carry download locations, per-culture
 * titles, install steps and security attributes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torritix.CDA.DigitalFulfillment.Contracts
{
    [DataContract(Namespace = "http://www.torritix.com/DFE")]
    public class DigitalDownload
    {
        /// <summary>
        /// Every list starts empty, so code building a response can add items directly. The data
        /// contract serializer does not run this constructor when deserializing, so a list missing
        /// from a payload arrives as null.
        /// </summary>
        public DigitalDownload() {
            DownloadLocations = new List<string>();
            InstallInstructions = new List<DDInstallInstruction>();
            Locales = new List<DDLocalization>();
            SecurityAttributes = new List<DDSecurityAttribute>();
        }

        [DataMember]
        public long PackageID { get; set; }
        [DataMember]
        public long DigitalDownloadID { get; set; }
        [DataMember]
        public DownloadCategory Category { get; set; }
        [DataMember]
        public string TorritixDescription { get; set; }
        [DataMember]
        public string Hash { get; set; }
        [DataMember]
        public string IconURL { get; set; }
        [DataMember]
        public string LargeIconURL { get; set; }
        /// <summary>
        /// Size is an int, so it cannot hold a value above 2,147,483,647.
        /// </summary>
        [DataMember]
        public int Size { get; set; }
        [DataMember]
        public List<string> DownloadLocations { get; set; }
        [DataMember]
        public List<DDLocalization> Locales { get; set; }
        [DataMember]
        public List<DDInstallInstruction> InstallInstructions { get; set; }
        [DataMember]
        public List<DDSecurityAttribute> SecurityAttributes { get; set; }
    }
}
