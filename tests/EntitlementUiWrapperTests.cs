/*
 * Checks how EntitlementUiWrapper turns data into what the tray app shows. The tests cover the UI
 * state taken from an entitlement's download status, the rounded and capped percentage from byte
 * counts, the percentage strings, and which property-change notices follow a byte count change.
 */
namespace Torritix.Tests
{
    using System.Collections.Generic;
    using Torritix.CDA.Entitlement.Contracts.Enums;
    using Torritix.CDA.Entitlement.Contracts.Models;
    using Torritix.Svdc.NamedPipe;
    using Xunit;

    public class EntitlementUiWrapperTests
    {
        /// <summary>
        /// Each known download status maps to one UI state, and 99, a value cast into the enum that
        /// names no member, gives Unknown.
        /// </summary>
        [Theory]
        [InlineData(EnumDownloadStatus.PendingDownload, EntitlementUiState.Queued)]
        [InlineData(EnumDownloadStatus.DownloadinProgress, EntitlementUiState.Transferring)]
        [InlineData(EnumDownloadStatus.DownloadedWithoutError, EntitlementUiState.Downloaded)]
        [InlineData(EnumDownloadStatus.DownloadedWithError, EntitlementUiState.DownloadFailed)]
        [InlineData(EnumDownloadStatus.InstallinginProgress, EntitlementUiState.Installing)]
        [InlineData(EnumDownloadStatus.InstalledWithError, EntitlementUiState.InstallationFailed)]
        [InlineData(EnumDownloadStatus.InstalledWithoutError, EntitlementUiState.Installed)]
        [InlineData((EnumDownloadStatus)99, EntitlementUiState.Unknown)]
        public void DownloadStatusGivesUiState(EnumDownloadStatus status, EntitlementUiState expected)
        {
            var dto = new EntitlementDTO { ID = 7, Name = "Suite", Key = "K-1", DownloadStatus = status };
            var wrapper = new EntitlementUiWrapper(dto);
            Assert.Equal(expected, wrapper.State);
            Assert.Equal(7, wrapper.ID);
            Assert.Equal("K-1", wrapper.LicenseKey);
        }

        /// <summary>
        /// A total of 0 gives 0 rather than a division by zero. 2 of 3 is 66.7, which gives 67, and
        /// 1 of 8 is 12.5, which gives 12, so halves are not rounded up. 300 of 200 would be 150
        /// and is capped at 100.
        /// </summary>
        [Theory]
        [InlineData(5UL, 0UL, 0)]
        [InlineData(2UL, 3UL, 67)]
        [InlineData(1UL, 8UL, 12)]
        [InlineData(300UL, 200UL, 100)]
        public void DownloadPercentageRoundsAndCaps(ulong transferred, ulong total, int expected)
        {
            var wrapper = new EntitlementUiWrapper { BytesTransferred = transferred, BytesTotal = total };
            Assert.Equal(expected, wrapper.DownloadPercentage);
        }

        [Fact]
        public void PercentageStringsNameTheNumber()
        {
            // 512 of 2048 is 25%, followed by the words from Strings.
            var wrapper = new EntitlementUiWrapper { BytesTransferred = 512, BytesTotal = 2048 };
            Assert.Equal("25% complete", wrapper.DownloadPercentageString);
            Assert.Equal("25% complete (paused)", wrapper.DownloadPercentagePausedString);
        }

        [Theory]
        [InlineData(EntitlementUiState.Paused, "DownloadPercentagePausedString")]
        [InlineData(EntitlementUiState.Transferring, "DownloadPercentageString")]
        public void ByteCountNoticesTheStringOfTheState(EntitlementUiState state, string expected)
        {
            // State is set before the handler is attached, so its own notice is not recorded.
            var wrapper = new EntitlementUiWrapper { State = state };
            var notices = new List<string>();
            wrapper.PropertyChanged += (sender, e) => notices.Add(e.PropertyName);
            wrapper.BytesTotal = 10;
            // The array comparison checks order and count. DownloadPercentage comes first, then
            // only the string that fits the current state.
            Assert.Equal(new[] { "DownloadPercentage", expected }, notices);
        }
    }
}
