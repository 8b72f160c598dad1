namespace Torritix.Svdc.NamedPipe
{
    /// <summary>
    /// Not checked means we have not checked it in MoCCa yet, so entitlement should assume
    /// it is visible.
    /// </summary>
    public enum VisibilityState
    {
        /// <summary>
        /// The zero value, so an unset Visible reads as NotChecked and is treated as visible.
        /// </summary>
        NotChecked,
        Visible,
        Invisible
    }
}
