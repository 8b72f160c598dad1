namespace Torritix.Svdc.Core
{
    using log4net;

    public static class Logging
    {
        /// <summary>
        /// The logger of the tray app's side; the host configures where log4net writes.
        /// </summary>
        public static ILog GetClientLogger()
        {
            return LogManager.GetLogger("Client");
        }
    }
}
