/*
 * A serializable install step held in DigitalDownload.InstallInstructions, pairing an InstructType
 * with a string value and a culture string.
 */
using System.Runtime.Serialization;

namespace Torritix.CDA.DigitalFulfillment.Contracts
{
    [DataContract(Namespace = "http://www.torritix.com/DFE")]
    public class DDInstallInstruction
    {
        [DataMember]
        public InstructType InstructionType { get; set; }
        [DataMember]
        public string InstructionValue { get; set; }
        [DataMember]
        public string Culture { get; set; }
    }
}
