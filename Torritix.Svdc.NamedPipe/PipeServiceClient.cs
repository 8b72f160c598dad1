/*
 * Connects the UI process to the service over a named pipe and receives the service's callbacks.
 * Constructing an instance opens a duplex reliable-session channel into the static commChannel,
 * retrying until it succeeds or gives up, and Initialize follows once the channel is open. All the
 * static command methods then share that one channel, some calling it on the caller's thread and
 * some on short-lived background threads. Incoming callbacks update static caches (the entitlement
 * list, its observable copy and the device state) and then forward to static delegates the UI
 * assigns. Because the channel and the handlers are static, a later instance replaces the channel
 * for every caller.
 */
namespace Torritix.Svdc.NamedPipe
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading;

    using log4net;
    using Torritix.Svdc.Core;
    using Torritix.Svdc.Core.Localization;

    /// <summary>
    /// Passed as the callback object to the channel factory, so service callbacks reach the
    /// instance whose constructor opened the channel.
    /// </summary>
    public class PipeServiceClient : IClientFulfillmentPipeServiceCallbacks
    {
        /// <summary>
        /// Each delegate type mirrors one callback's signature, so the UI can attach one handler
        /// per callback.
        /// </summary>
        public delegate bool PingTrayAppDelegate(string PingStr);
        public delegate void ShowBalloonTipDelegate(
            int timeout, string tipTitle, string tipText, BalloonTipIcon tipIcon);

        public delegate void SetWallpaperDelegate(string filename);

        public delegate void ShutDownAppDelegate();

        public delegate void SetEntitlementListDelegate(List<EntitlementUiWrapper> list);

        public delegate void UpdateEntitlementUiStateDelegate(
            int entitlementId, EntitlementUiState state, ulong bytesDownloaded, ulong bytesTotal);

        public delegate void SetDeviceEntitlementUiStateDelegate(DeviceEntitlementUiState state);

        /// <summary>
        /// The constructor makes at most 20 open attempts, 2 seconds apart.
        /// </summary>
        private const int MaxConnectionAttempts = 20;
        private const int MillisecondsBetweenConnectionAttempts = 2000;

        private static readonly ILog Log = Logging.GetClientLogger();
        /// <summary>
        /// Close waits at most 2 seconds, and each Open attempt waits at most 4 seconds.
        /// </summary>
        private static readonly TimeSpan CloseConnectionTimeout = TimeSpan.FromSeconds(2);
        private static readonly TimeSpan OpenConnectionTimeout = TimeSpan.FromSeconds(4);

        /// <summary>
        /// Shared by every static call; each OpenConnection replaces it, even when the open that
        /// follows then fails.
        /// </summary>
        private static IClientFulfillmentPipeService commChannel;

        /// <summary>
        /// Each public static delegate holds one handler, and assigning a new one replaces the old;
        /// when it is null, the callback is only logged.
        /// </summary>
        public static PingTrayAppDelegate OnPingTrayApp;
        public static ShowBalloonTipDelegate OnShowBalloonTip;
        public static SetWallpaperDelegate OnSetWallpaper;
        public static ShutDownAppDelegate OnShutDownApp;
        /// <summary>
        /// Replaced whole by SetEntitlementList; the observable copy holds the same wrapper
        /// objects.
        /// </summary>
        public static List<EntitlementUiWrapper> EntitlementList;
        public static System.Collections.ObjectModel.ObservableCollection<EntitlementUiWrapper>
            ObservableEntitlementList;

        public static SetEntitlementListDelegate OnSetEntitlementList;
        public static UpdateEntitlementUiStateDelegate OnUpdateEntitlementUiState;
        /// <summary>
        /// Last device state received from the service, stored before its handler runs.
        /// </summary>
        public static DeviceEntitlementUiState DeviceEntitlementUiState;
        public static SetDeviceEntitlementUiStateDelegate OnSetDeviceEntitlementUiState;

        public static CommunicationState CommChannelState
        {
            get
            {
                // Reports Closed until a channel has been created.
                return commChannel == null
                    ? CommunicationState.Closed
                    : ((ICommunicationObject)commChannel).State;
            }
        }

        /// <summary>
        /// Never throws on failure: after 20 failed attempts it returns with the channel not
        /// Opened, so callers must check CommChannelState. If every open runs to its 4-second
        /// timeout, this takes about 20 × (4 s + 2 s), roughly two minutes.
        /// </summary>
        public PipeServiceClient()
        {
            var attemptCount = 0;
            while (true)
            {
                OpenConnection();
                if (CommChannelState == CommunicationState.Opened)
                {
                    return;
                }

                Log.Debug("Pipe Service not connected; trying again.");
                // This sleep also follows the last failed attempt, just before the loop gives up.
                Thread.Sleep(MillisecondsBetweenConnectionAttempts);
                attemptCount++;
                if (attemptCount >= MaxConnectionAttempts)
                {
                    return;
                }
            }
        }

        public void Initialize()
        {
            // Skipped without notice when no channel was ever created; failures are logged, not
            // rethrown.
            if (null != commChannel)
            {
                try
                {
                    // Sends the current process id as uiProcessId.
                    commChannel.Initialize(Process.GetCurrentProcess().Id, "00000000-0000-0000-0000-000000000000");
                    Log.Debug("Pipe Service Client communication channel initialized.");
                }
                catch (Exception e)
                {
                    Log.ErrorFormat("Error in attempt to call Initialize(): {0}", e.StackTrace);
                }
            }
        }

        private void OpenConnection()
        {
            try
            {
                Log.Debug("Trying to open pipe service connection...");

                // Create a named pipe address for the service endpoint.
                var myEndpointAddress = new EndpointAddress(string.Format(
                    "{0}{1}/{2}",
                    Core.k.WinSvcPipeBaseUri,
                    "WinSvcReceiverPipe_b0b954c8-1bf0-44ed-a836-6597ce3874ba",
                    "Receiver_e2f3c5c1-1646-4662-be76-699d323dabda"));

                // Create a reliable-session named pipe binding.
                var rsbe = new ReliableSessionBindingElement();
                // Ordered delivery keeps one-way commands processed in the order they were sent.
                rsbe.Ordered = true;
                var myBinding = new CustomBinding(
                    rsbe,
                    new NamedPipeTransportBindingElement());

                // The session is never dropped for being idle, so a quiet channel stays open.
                rsbe.InactivityTimeout = TimeSpan.MaxValue;
                // Every outgoing call, including two-way ones like GetAppSetting, fails if it does
                // not complete within 30 seconds.
                myBinding.SendTimeout = TimeSpan.FromSeconds(30);

                // Create a duplex channel that points to the service endpoint.
                var duplexChannelFactory =
                    new DuplexChannelFactory<IClientFulfillmentPipeService>(this, myBinding, myEndpointAddress);

                // Create a proxy channel object.
                commChannel = duplexChannelFactory.CreateChannel();
                ((ICommunicationObject)commChannel).Open(OpenConnectionTimeout);
            }
            catch (Exception ex)
            {
                // Only the message is logged; the constructor's loop decides whether to retry by
                // reading the channel state.
                Log.ErrorFormat("The communication channel to the windows service could not be established.  {0}", ex.Message);
            }
        }

        /// <summary>
        /// Used to spawn a new thread with the in param start.
        /// </summary>
        /// <param name="start">the method start point for the new thread</param>
        private static void SpawnNewBackgroundThread(ThreadStart start)
        {
            // Adapts a parameterless start to the parameterized overload and passes null as the
            // ignored argument.
            SpawnNewBackgroundThread(o => start(), null);
        }

        /// <summary>
        /// Used to spawn a new thread with the in param start.
        /// </summary>
        /// <param name="start">the method start point for the new thread</param>
        /// <param name="obj">an object that will be passed in as needed.</param>
        private static void SpawnNewBackgroundThread(ParameterizedThreadStart start, Object obj)
        {
            // Background threads do not keep the process alive at exit. The caller returns before
            // the service call is made, so a failed call is logged here instead of ending the
            // process.
            var thread = new Thread(o =>
            {
                try
                {
                    start(o);
                }
                catch (Exception e)
                {
                    Log.Error("Error in background call to the pipe service", e);
                }
            })
            {
                IsBackground = true
            };
            // The apartment state must be set before Start, which would otherwise throw.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(obj);
        }

        public static void SetAppSetting(string settingName, string settingValue)
        {
            // Runs on the caller's thread; as a one-way call it returns once the message is sent.
            commChannel.SetAppSetting(settingName, settingValue);
        }

        public static string GetAppSetting(string settingName, string defaultValue)
        {
            Log.DebugFormat("Getting Application Setting '{0}'; default value: '{1}'.", settingName, defaultValue);
            // Blocks the caller until the service replies or SendTimeout runs out.
            return commChannel.GetAppSetting(settingName, defaultValue);
        }

        public static void CloseConnection()
        {
            Log.Debug("Closing pipe connection.");

            if (commChannel == null)
            {
                return;
            }

            // Only an Opened channel is closed; a channel in any other state is left as it is.
            if (((ICommunicationObject)commChannel).State == CommunicationState.Opened)
            {
                ((ICommunicationObject)commChannel).Close(CloseConnectionTimeout);
            }
        }

        public static void UploadLogs()
        {
            // Returns at once; the call runs on a background thread, and its errors are only
            // logged.
            SpawnNewBackgroundThread(UploadLogsThreadStart);
        }

        private static void UploadLogsThreadStart()
        {
            Log.Debug("Asking service to upload logs");
            commChannel.UploadLogs();
        }

        public static void PauseDownload(int entitlementId)
        {
            SpawnNewBackgroundThread(PauseDownloadThreadStart, entitlementId);
        }

        private static void PauseDownloadThreadStart(Object entitlementId)
        {
            // Unboxes the int that was passed as the thread argument.
            commChannel.Pause((int)entitlementId);
        }

        public static void ResumeDownload(int entitlementId)
        {
            SpawnNewBackgroundThread(ResumeDownloadThreadStart, entitlementId);
        }

        private static void ResumeDownloadThreadStart(Object entitlementId)
        {
            commChannel.Resume((int)entitlementId);
        }

        public static void ReInstallEntitlement(int entitlementId, bool runAsUser)
        {
            // Both values go into one ReInstallArgs because a thread start takes a single object.
            SpawnNewBackgroundThread(ReInstallEntitlementThreadStart, new ReInstallArgs(entitlementId, runAsUser));
        }

        private static void ReInstallEntitlementThreadStart(Object reInstallArgs)
        {
            var args = (ReInstallArgs)reInstallArgs;
            Log.DebugFormat("Requesting ReInstall of Entitlement ID {0}; RunAsUser: {1} from service.",
                args.EntitlementId, args.RunAsUser);

            commChannel.ReInstall(args.EntitlementId, args.RunAsUser);
        }

        public static void PauseAllOperations()
        {
            // Unlike PauseDownload, this runs directly on the caller's thread, so a send failure
            // reaches the caller.
            commChannel.PauseAllOperations();
        }

        public static void ResumeAllOperations()
        {
            commChannel.ResumeAllOperations();
        }

        public static void PollEntitlementService()
        {
            SpawnNewBackgroundThread(PollEntitlementServiceThreadStart);
        }

        private static void PollEntitlementServiceThreadStart()
        {
            Log.Debug("Asking service to poll entitlement service");
            commChannel.PollEntitlementService();
        }

        public static bool IsEntitlementInstalled(int entitlementId)
        {
            // Returns false both when the entitlement is not installed and when the call fails,
            // because any exception is logged and swallowed.
            var isInstalled = false;

            try
            {
                isInstalled = commChannel.IsEntitlementInstalled(entitlementId);
            }
            catch (Exception e)
            {
                Log.Error("Error calling IsEntitlementInstalled()", e);
            }

            return isInstalled;
        }

        public static void EnableEntitlements(IList<KeyValuePair<int, bool>> values)
        {
            // A two-way call on the caller's thread: it blocks until the service finishes and
            // rethrows its faults; EnableEntitlementsAsync runs the same call on a background
            // thread.
            commChannel.EnableEntitlements(values);
        }

        public static void ArchiveAndResetSettings()
        {
            commChannel.ArchiveAndResetSettings();
        }

        public static void EnableEntitlementsAsync(IList<KeyValuePair<int, bool>> values)
        {
            SpawnNewBackgroundThread(EnableEntitlementsThreadStart, values);
        }

        public static void EnableEntitlementsThreadStart(Object values)
        {
            // Casts back the list that was passed as the thread argument.
            commChannel.EnableEntitlements((IList<KeyValuePair<int, bool>>)values);
        }

        public static void RebootMachine()
        {
            commChannel.RebootMachine();
        }

        public static void SetUserDownloadChoice(UserDownloadChoice choice)
        {
            commChannel.SetUserDownloadChoice(choice);
        }

        public bool PingTrayApp(string PingStr)
        {
            // Returns false when no handler is set or when the handler throws; such exceptions are
            // logged at Info level.
            try
            {
                Log.DebugFormat("PipeServiceClient.PingTrayApp callback invoked with text '{0}'", PingStr);
                if (OnPingTrayApp != null)
                {
                    return OnPingTrayApp(PingStr);
                }
            }
            catch (Exception e)
            {
                Log.InfoFormat("PingTrayApp error: {0} ", e.Message);
            }

            return false;
        }

        public void ShowBalloonTip(int timeout, string tipTitle, string tipText, BalloonTipIcon tipIcon)
        {
            Log.DebugFormat("PipeServiceClient.ShowBalloonTip callback invoked with text '{0}:{1}'", tipTitle, tipText);
            if (OnShowBalloonTip != null)
            {
                OnShowBalloonTip(timeout, tipTitle, tipText, tipIcon);
            }
        }

        public void SetWallpaper(string filename)
        {
            Log.DebugFormat("PipeServiceClient.SetWallpaper callback invoked with filename: {0}.", filename);
            if (OnSetWallpaper != null)
            {
                OnSetWallpaper(filename);
            }
        }

        public void ShutDownApp()
        {
            Log.Debug("PipeServiceClient.ShutDownApp callback invoked.");
            if (OnShutDownApp != null)
            {
                OnShutDownApp();
            }
        }

        public void SetEntitlementList(List<EntitlementUiWrapper> list)
        {
            // Both fields are replaced before the handler runs; the observable collection copies
            // the list's items, so both share the same wrappers, and anything still holding the
            // old collection does not see the new list.
            EntitlementList = list;
            ObservableEntitlementList = new System.Collections.ObjectModel.ObservableCollection<EntitlementUiWrapper>(EntitlementList);
            Log.DebugFormat("PipeServiceClient.SetEntitlementList callback invoked with {0} entitlements in list.", list.Count);
            foreach (var e in list)
            {
                Log.DebugFormat("Entitlement:\t{0}\t{1}\t{2}\t{3}", e.ID, e.Description, e.Name, e.State);
            }

            if (OnSetEntitlementList != null)
            {
                OnSetEntitlementList(list);
            }
        }

        public void UpdateEntitlementUiState(int entitlementId, EntitlementUiState state, ulong bytesDownloaded, ulong bytesTotal)
        {
            Log.DebugFormat("UpdateEntitlementUiState:\t{0}\t{1}\t{2}\t{3}", entitlementId, state, bytesDownloaded, bytesTotal);

            // Relies on SetEntitlementList having run first, since it loops over
            // ObservableEntitlementList. Only the first wrapper with a matching ID is updated, and
            // if none matches, the handler is still called.
            foreach (var e in ObservableEntitlementList)
            {
                if (e.ID == entitlementId)
                {
                    // State is set before the byte counts so the percentage notification uses the
                    // new state; for example, a Paused update raises
                    // DownloadPercentagePausedString.
                    e.State = state;
                    e.BytesTransferred = bytesDownloaded;
                    e.BytesTotal = bytesTotal;

                    break;
                }
            }

            if (OnUpdateEntitlementUiState != null)
            {
                OnUpdateEntitlementUiState(entitlementId, state, bytesDownloaded, bytesTotal);
            }
        }

        public void SetDeviceEntitlementUiState(DeviceEntitlementUiState state)
        {
            // Stored first so the handler and any other reader see the new value.
            DeviceEntitlementUiState = state;
            Log.DebugFormat("PipeServiceClient.SetDeviceEntitlementUiState callback invoked with state '{0}'", state);
            if (OnSetDeviceEntitlementUiState != null)
            {
                OnSetDeviceEntitlementUiState(state);
            }
        }

        private class ReInstallArgs
        {
            public int EntitlementId { get; private set; }

            public bool RunAsUser { get; private set; }

            public ReInstallArgs(int entitlementId, bool runAsUser)
            {
                EntitlementId = entitlementId;
                RunAsUser = runAsUser;
            }
        }
    }
}
