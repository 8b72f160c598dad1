/*
 * Lists the download and install states the UI can show for a single entitlement.
 */
namespace Torritix.Svdc.NamedPipe
{
    public enum EntitlementUiState
    {
        Unknown,
        Disabled,
        Queued,
        Paused,
        Transferring,
        Downloaded,
        DownloadFailed,
        TemporaryError,
        Installing,
        Installed,
        InstallationFailed,
    }
}
