/*
 * Holds one entitlement's display data and progress for the UI and travels across the pipe as a
 * data contract. The DTO constructor copies three fields and maps the DTO's download status to an
 * EntitlementUiState. After that, State, BytesTransferred and BytesTotal are updated in place and
 * raise PropertyChanged. The download percentage and its two display strings are computed from the
 * byte counts on every read and are not data members, so the receiving side derives them itself. A
 * byte-count change notifies the percentage plus the string that matches the current state, so
 * State should be set before the bytes.
 */
namespace Torritix.Svdc.NamedPipe
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Torritix.CDA.Entitlement.Contracts.Enums;
    using Torritix.CDA.Entitlement.Contracts.Models;

    /// <summary>
    /// The entitlement class used to pass entitlement data from a WCF service (in another thread using
    /// the Entitlement class) to the UI thread via named pipes, which requires serializable.  To call
    /// entitlement methods, translate the wrapper to an Entitlement object first, call methods, then re-wrap
    /// it to be serialized.
    /// </summary>
    [DataContract]
    public class EntitlementUiWrapper : INotifyPropertyChanged
    {
        /// <summary>
        /// Written directly by the DTO constructor, which raises no PropertyChanged; only the State
        /// setter notifies.
        /// </summary>
        private EntitlementUiState _state;
        /// <summary>
        /// Both counters start at zero, which DownloadPercentage treats as no progress.
        /// </summary>
        private ulong _bytesTransferred = 0;
        private ulong _bytesTotal = 0;

        public event PropertyChangedEventHandler PropertyChanged;

        public EntitlementUiWrapper()
        {
        }

        public EntitlementUiWrapper(EntitlementDTO dto)
        {
            // Only ID, Name and LicenseKey come from the DTO; Description, the URLs, LocalPath,
            // TotalPackageBytes and Visible keep their defaults until the caller sets them.
            CopyDTOFields(dto);
            // Paused, Disabled and TemporaryError are never produced here. PendingDownload maps to
            // Queued, DownloadinProgress to Transferring, and any other status falls to Unknown.
            if (dto.DownloadStatus == EnumDownloadStatus.PendingDownload)
            {
                _state = EntitlementUiState.Queued;
            }
            else if (dto.DownloadStatus == EnumDownloadStatus.DownloadedWithError)
            {
                _state = EntitlementUiState.DownloadFailed;
            }
            else if (dto.DownloadStatus == EnumDownloadStatus.DownloadedWithoutError)
            {
                _state = EntitlementUiState.Downloaded;
            }
            else if (dto.DownloadStatus == EnumDownloadStatus.InstalledWithError)
            {
                _state = EntitlementUiState.InstallationFailed;
            }
            else if (dto.DownloadStatus == EnumDownloadStatus.InstalledWithoutError)
            {
                _state = EntitlementUiState.Installed;
            }
            else if (dto.DownloadStatus == EnumDownloadStatus.InstallinginProgress)
            {
                _state = EntitlementUiState.Installing;
            }
            else if (dto.DownloadStatus == EnumDownloadStatus.DownloadinProgress)
            {
                _state = EntitlementUiState.Transferring;
            }
            else
            {
                _state = EntitlementUiState.Unknown;
            }
        }

        /// <summary>
        /// Refreshes the three copied fields from a DTO and leaves State and the byte counts
        /// untouched.
        /// </summary>
        public void CopyDTOFields(EntitlementDTO dto)
        {
            ID = dto.ID;
            Name = dto.Name;
            LicenseKey = dto.Key;
        }

        [DataMember]
        public EntitlementUiState State
        {
            get
            {
                return _state;
            }

            set
            {
                _state = value;
                // Raises only "State"; the percentage strings are raised by the byte setters, not
                // here.
                NotifyPropertyChanged("State");
            }
        }

        [XmlIgnore]
        public int DownloadPercentage
        {
            get
            {
                // Returns 0 when either count is zero, and the check on the total also prevents a
                // division by zero.
                if (_bytesTotal == 0 ||
                    _bytesTransferred == 0)
                {
                    return 0;
                }

                // The division is done in decimal, so large ulong counts keep their precision; for
                // example, 512 of 2048 bytes gives 100 * 512 / 2048 = 25.
                var percentageDecimal = new decimal(100) *
                    System.Convert.ToDecimal(BytesTransferred) /
                    System.Convert.ToDecimal(BytesTotal);

                // Convert.ToInt32 rounds to the nearest whole number and sends halves to the even
                // value, so 1 of 8 bytes (12.5) gives 12 and 3 of 8 (37.5) gives 38.
                var percentage = System.Convert.ToInt32(percentageDecimal);
                // Clamps when transferred exceeds total; for example, 3000 of 2000 bytes computes
                // 150 and returns 100.
                return percentage > 100 ? 100 : percentage;
            }
        }

        [XmlIgnore]
        public string DownloadPercentageString
        {
            get
            {
                return string.Format(
                    "{0}% {1}",
                    DownloadPercentage,
                    Core.Localization.Strings.StringComplete);
            }
        }

        [XmlIgnore]
        public string DownloadPercentagePausedString
        {
            get
            {
                return string.Format(
                    "{0}% {1}",
                    DownloadPercentage,
                    Core.Localization.Strings.StringCompletePaused);
            }
        }

        [DataMember]
        [XmlIgnore]
        public int ID { get; set; }

        /// <summary>
        /// Short entitlement display name
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public string Name { get; set; }

        /// <summary>
        /// DefaultValue only marks the default for serializers and designers; a new instance is
        /// NotChecked because that is the enum's first member.
        /// </summary>
        [DefaultValue(VisibilityState.NotChecked)]
        [DataMember]
        public VisibilityState Visible { get; set; }

        /// <summary>
        /// Full display name
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        [XmlIgnore]
        [DataMember]
        public string LicenseKey { get; set; }

        /// <summary>
        /// DataMember sends the value over the pipe, while XmlIgnore keeps it out of any
        /// XmlSerializer output; ID, Name, LicenseKey and BytesTotal use the same pair.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public ulong BytesTransferred
        {
            get
            {
                return _bytesTransferred;
            }

            set
            {
                _bytesTransferred = value;
                // Notifies the derived percentage properties rather than "BytesTransferred"
                // itself.
                NotifyDownloadPercentageChange();
            }
        }

        [DataMember]
        [XmlIgnore]
        public ulong BytesTotal
        {
            get
            {
                return _bytesTotal;
            }

            set
            {
                _bytesTotal = value;
                NotifyDownloadPercentageChange();
            }
        }

        [DataMember]
        public string IconUrl { get; set; }

        [DataMember]
        public string LargeIconUrl { get; set; }

        [DataMember]
        public string DownloadUrl { get; set; }

        [DataMember]
        public string LocalPath { get; set; }

        /// <summary>
        /// Kept apart from BytesTotal and not used in the percentage calculation.
        /// </summary>
        [DataMember]
        public ulong TotalPackageBytes { get; set; }

        private void NotifyPropertyChanged(string info)
        {
            // Does nothing when no handler is attached, as on a newly built wrapper.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private void NotifyDownloadPercentageChange()
        {
            NotifyPropertyChanged("DownloadPercentage");
            // The string name is chosen from the state at the time of the call, so while the
            // wrapper is Paused only DownloadPercentagePausedString is raised and the other string
            // is not re-announced.
            NotifyPropertyChanged(_state == EntitlementUiState.Paused ? "DownloadPercentagePausedString" : "DownloadPercentageString");
        }
    }
}
