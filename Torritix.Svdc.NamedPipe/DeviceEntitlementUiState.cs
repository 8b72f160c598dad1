/*
 * Names the overall states of a device's entitlement work, as sent to the UI.
 */
namespace Torritix.Svdc.NamedPipe
{
    public enum DeviceEntitlementUiState
    {
        NeverConnectedNoInternet,
        NeverConnectedNoService,
        NoEntitlements,
        InProgress,
        AllWorkComplete,
        AllWorkCompleteRebootRequired,
        AllWorkCompleteWithError,
    }
}
