namespace Torritix.Svdc.Core
{
    /// <summary>
    /// The user's answer on when to download. Sent over the pipe, so both sides must share these
    /// members.
    /// </summary>
    public enum UserDownloadChoice
    {
        DownloadNow,
        DownloadLater,
    }
}
