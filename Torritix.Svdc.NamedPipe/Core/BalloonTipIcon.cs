namespace Torritix.Svdc.Core
{
    /// <summary>
    /// The icon the tray app shows beside a balloon tip. Sent over the pipe, so both sides must
    /// share these members.
    /// </summary>
    public enum BalloonTipIcon
    {
        None,
        Info,
        Warning,
        Error,
    }
}
