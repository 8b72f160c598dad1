/*
 * Defines the calls the service makes back into the UI process, such as notifications, wallpaper
 * changes, shutdown, and updates to the entitlement list and its states.
 */
namespace Torritix.Svdc.NamedPipe
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using Torritix.Svdc.Core;

    [ServiceContract]
    public interface IClientFulfillmentPipeServiceCallbacks
    {
        /// <summary>
        /// The only two-way callback: the service waits for the returned bool, while every other
        /// callback here is one-way.
        /// </summary>
        [OperationContract]
        bool PingTrayApp(string PingStr);

        [OperationContract(IsOneWay = true)]
        void ShowBalloonTip(int timeout, string tipTitle, string tipText, BalloonTipIcon tipIcon);

        [OperationContract(IsOneWay = true)]
        void SetWallpaper(string filename);

        [OperationContract(IsOneWay = true)]
        void ShutDownApp();

        [OperationContract(IsOneWay = true)]
        void SetEntitlementList(List<EntitlementUiWrapper> entitlementList);

        [OperationContract(IsOneWay = true)]
        void UpdateEntitlementUiState(int entitlementId, EntitlementUiState state, ulong bytesDownloaded, ulong bytesTotal);

        [OperationContract(IsOneWay = true)]
        void SetDeviceEntitlementUiState(DeviceEntitlementUiState state);
    }
}
