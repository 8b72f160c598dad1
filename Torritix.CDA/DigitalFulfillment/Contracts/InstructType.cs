/*
 * The kinds of install instruction held in DDInstallInstruction.InstructionType. Members have
 * implicit values 0 to 6, so inserting a member mid-list shifts the numbers of all later members.
 */
using System.Runtime.Serialization;

namespace Torritix.CDA.DigitalFulfillment.Contracts
{
    [DataContract(Namespace = "http://www.torritix.com/DFE")]
    public enum InstructType
    {
        [EnumMember]
        InstallCommandExe,
        [EnumMember]
        SilentInstallCommandArg,
        [EnumMember]
        InteractiveInstallCommandArg,
        [EnumMember]
        DestinationFile,
        [EnumMember]
        Wallpaper,
        [EnumMember]
        RegistryKey,
        [EnumMember]
        CustomScript
    }
}
