namespace Torritix.Svdc.Core
{
    /// <summary>
    /// Constants shared by the tray app and the Windows service.
    /// </summary>
    public static class k
    {
        /// <summary>
        /// The start of every pipe address on this machine; the pipe name and endpoint follow.
        /// </summary>
        public const string WinSvcPipeBaseUri = "net.pipe://localhost/";
    }
}
