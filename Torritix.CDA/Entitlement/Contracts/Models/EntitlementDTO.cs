/*
 * A serializable entitlement record returned by GetEntitlements. It combines identity, descriptive
 * text, entitlement and download state, a remaining download count, owner, key, attributes and
 * device bindings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torritix.CDA.Entitlement.Contracts.Enums;

namespace Torritix.CDA.Entitlement.Contracts.Models
{
    [DataContract]
    public class EntitlementDTO
    {
        [DataMember]
        public int ID { get; set; }

        /// <summary>
        /// This is nullable, so an entitlement can carry no package; DigitalDownload uses a long
        /// for its PackageID.
        /// </summary>
        [DataMember]
        public int? PackageID { get; set; }

        [DataMember]
        public int TypeID { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public EnumEntitlementStatus Status { get; set; }

        [DataMember]
        public EnumDownloadStatus DownloadStatus { get; set; }

        [DataMember]
        public int AvailableDownloadCount { get; set; }

        [DataMember]
        public string OwnerType { get; set; }

        [DataMember]
        public string Owner { get; set; }

        [DataMember]
        public string Key { get; set; }

        /// <summary>
        /// No constructor initializes this list or Bindings, so both are null unless set.
        /// </summary>
        [DataMember]
        public List<AttributeDTO> Attributes { get; set; }

        [DataMember]
        public List<BindingDTO> Bindings { get; set; }
    }
}
