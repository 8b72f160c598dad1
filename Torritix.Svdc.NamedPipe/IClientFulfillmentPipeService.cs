/*
 * Defines the operations the UI process calls on the service across the pipe, within a required
 * session, with IClientFulfillmentPipeServiceCallbacks as the contract for calls coming back.
 */
namespace Torritix.Svdc.NamedPipe
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using Torritix.CDA.DigitalFulfillment.Contracts;
    using Torritix.Svdc.Core;

    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IClientFulfillmentPipeServiceCallbacks))]
    public interface IClientFulfillmentPipeService
    {
        /// <summary>
        /// One-way operations return once the message is sent, without waiting for the service or
        /// seeing its faults.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Initialize(int uiProcessId, string key);

        [OperationContract(IsOneWay = true)]
        void SetAppSetting(string settingName, string settingValue);

        /// <summary>
        /// Request-reply: the caller blocks until the value comes back.
        /// </summary>
        [OperationContract]
        string GetAppSetting(string settingName, string defaultValue);

        [OperationContract(IsOneWay = true)]
        void UploadLogs();

        [OperationContract(IsOneWay = true)]
        void Pause(int entitlementId);

        [OperationContract(IsOneWay = true)]
        void Resume(int entitlementId);

        [OperationContract(IsOneWay = true)]
        void PauseAllOperations();

        [OperationContract(IsOneWay = true)]
        void ResumeAllOperations();

        [OperationContract(IsOneWay = true)]
        void ReInstall(int entitlementId, bool runAsUser);

        [OperationContract(IsOneWay = true)]
        void PollEntitlementService();

        /// <summary>
        /// Request-reply, so the caller waits for the service's answer.
        /// </summary>
        [OperationContract]
        bool IsEntitlementInstalled(int id);

        [OperationContract(IsOneWay = true)]
        void RebootMachine();

        [OperationContract(IsOneWay = true)]
        void SetUserDownloadChoice(UserDownloadChoice choice);

        [OperationContract]
        bool ForceInstall(string fullPath, DigitalDownload obj);

        /// <summary>
        /// Not one-way although it returns void, so the caller waits until the service finishes and
        /// receives its faults.
        /// </summary>
        [OperationContract]
        void EnableEntitlements(IList<KeyValuePair<int, bool>> values);

        [OperationContract(IsOneWay = true)]
        void ArchiveAndResetSettings();
    }
}
