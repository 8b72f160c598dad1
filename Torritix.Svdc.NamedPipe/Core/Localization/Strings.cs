namespace Torritix.Svdc.Core.Localization
{
    /// <summary>
    /// Text shown to the user, after the number in the download percentage strings.
    /// </summary>
    public static class Strings
    {
        public const string StringComplete = "complete";

        public const string StringCompletePaused = "complete (paused)";
    }
}
