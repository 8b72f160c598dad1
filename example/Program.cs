namespace Torritix.Example
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Text;
    using log4net.Config;
    using Torritix.CDA.ClientServices.Contracts;
    using Torritix.CDA.DigitalFulfillment.Contracts;
    using Torritix.CDA.Entitlement.Contracts;
    using Torritix.CDA.Entitlement.Contracts.Enums;
    using Torritix.CDA.Entitlement.Contracts.Models;
    using Torritix.Stubs;
    using Torritix.Svdc.Core;
    using Torritix.Svdc.NamedPipe;

    /// <summary>
    /// Calls every operation of the outside services, here answered by the stand-ins in stubs/,
    /// then plays the Windows service's side of the pipe callbacks on a PipeServiceClient.
    /// Usage: mono Torritix.Example.exe [port]
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Set once in Main; StubHosts.Open and each StubHosts.Connect append a contract name to
        /// it, so hosts and clients meet at the same URL.
        /// </summary>
        private static string baseAddress;

        public static void Main(string[] args)
        {
            // With no arguments, log4net writes to the console, so messages from the client logger
            // show beside the printed results.
            BasicConfigurator.Configure();
            baseAddress = string.Format("http://127.0.0.1:{0}/", args.Length > 0 ? int.Parse(args[0]) : 8731);

            var entitlementService = new EntitlementService();
            // Entitlement 1 has two downloads left and entitlement 2 has none, so the
            // RequestDownload calls below give Success for 1 and MaxDownloadReached for 2. The
            // success leaves entitlement 1 with one download.
            entitlementService.Add(
                "ASSET-100",
                new EntitlementDTO { ID = 1, Name = "Office Suite", Key = "OS-1111", AvailableDownloadCount = 2 },
                new EntitlementDTO { ID = 2, Name = "Photo Editor", Key = "PE-2222", AvailableDownloadCount = 0, DownloadStatus = EnumDownloadStatus.InstalledWithoutError });
            var fulfillmentService = new FulfillmentService();
            var wallpaper = new DigitalDownload { PackageID = 10, DigitalDownloadID = 501, Category = DownloadCategory.Wallpaper, Size = 20480 };
            wallpaper.DownloadLocations.Add("http://127.0.0.1/wallpaper.jpg");
            // Both the Add call above and the nested DownloadLocations = { ... } initializer call
            // Add on the list the property returns; neither replaces it.
            fulfillmentService.Add(
                "DEVICE-7",
                wallpaper,
                new DigitalDownload { PackageID = 11, DigitalDownloadID = 502, Category = DownloadCategory.Software, Size = 1048576, DownloadLocations = { "http://127.0.0.1/suite.msi" } });
            var clientSupportService = new ClientSupportService();
            // CLIENT-A starts with entitlements pending only, so GetHasWork gives Entitlements;
            // after QueueClientBits it gives Both, and CLIENT-B, never added, gives None.
            clientSupportService.SetRegionalConfig("EU", "pollMinutes=30;culture=de-DE");
            clientSupportService.SetRegionalConfig("US", "pollMinutes=60;culture=en-US");
            clientSupportService.AddPendingEntitlements("CLIENT-A");

            // One host per service-contract interface of each service; the list is kept so the
            // finally block can close them all.
            var hosts = StubHosts.Open(baseAddress, entitlementService, fulfillmentService, clientSupportService);
            try
            {
                // By the time GetEntitlements runs, entitlement 1 is DownloadinProgress, so its
                // wrapper starts as Transferring, while entitlement 2 starts as Installed.
                var entitlements = CallRestServices();
                PlayPipeCallbacks(entitlements.Select(e => new EntitlementUiWrapper(e)).ToList());
            }
            finally
            {
                hosts.ForEach(h => h.Close());
            }
        }

        private static List<EntitlementDTO> CallRestServices()
        {
            var dee = StubHosts.Connect<IDEEExternalServices>(baseAddress);
            Console.WriteLine("FIM_Ping: {0}", dee.FIM_Ping());
            Console.WriteLine("RequestDownload(ASSET-100, 1): {0}", dee.RequestDownload("ASSET-100", 1));
            Console.WriteLine("RequestDownload(ASSET-100, 2): {0}", dee.RequestDownload("ASSET-100", 2));
            // ASSET-100 exists but holds no entitlement 3, so the answer is PackageNotFound rather
            // than AssetIDNotFound.
            Console.WriteLine("RequestDownload(ASSET-100, 3), which the asset does not hold: {0}", dee.RequestDownload("ASSET-100", 3));
            Console.WriteLine("UpdateDownloadStatus(ASSET-100, 1, DownloadinProgress): {0}", dee.UpdateDownloadStatus("ASSET-100", 1, EnumDownloadStatus.DownloadinProgress));
            var entitlements = dee.GetEntitlements("ASSET-100");
            foreach (var e in entitlements)
            {
                Console.WriteLine("GetEntitlements: {0} {1} {2}, {3} downloads left", e.ID, e.Name, e.DownloadStatus, e.AvailableDownloadCount);
            }

            var dfe = StubHosts.Connect<IDFEExternal>(baseAddress);
            foreach (var d in dfe.GetPendingDownloads("DEVICE-7"))
            {
                Console.WriteLine("GetPendingDownloads: {0} {1} {2} bytes from {3}", d.DigitalDownloadID, d.Category, d.Size, string.Join(", ", d.DownloadLocations));
            }

            dfe.SubmitMetrics(new List<DFEMetric> { new DFEMetric(), new DFEMetric() });
            Console.WriteLine("SubmitMetrics: sent 2 metrics");
            // IDFEExternal2 has its own address but is served by the same FulfillmentService
            // object, so it reports the same two downloads for DEVICE-7.
            Console.WriteLine("IDFEExternal2.GetPendingDownloads: {0} downloads", StubHosts.Connect<IDFEExternal2>(baseAddress).GetPendingDownloads("DEVICE-7").Count);

            var support = StubHosts.Connect<IClientSupport>(baseAddress);
            Console.WriteLine("GetRegionalConfig(EU): {0}", support.GetRegionalConfig("EU"));
            Console.WriteLine("GetRegionalConfig(US): {0}", support.GetRegionalConfig("US"));
            Console.WriteLine("GetHasWork(CLIENT-A): {0}", support.GetHasWork("CLIENT-A"));
            support.QueueClientBits("CLIENT-A");
            Console.WriteLine("GetHasWork(CLIENT-A) after QueueClientBits: {0}", support.GetHasWork("CLIENT-A"));
            Console.WriteLine("GetHasWork(CLIENT-B): {0}", support.GetHasWork("CLIENT-B"));

            // Mono's WebChannelFactory cannot send a Stream, so the log goes as a raw body.
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/octet-stream";
                var log = Encoding.UTF8.GetBytes("2026-12-13 10:00:00 INFO tray app started");
                // The URL is the ILoggingService host's address followed by "v1/Client/Log"; the
                // bytes go unchanged as the request body.
                web.UploadData(baseAddress + "ILoggingService/v1/Client/Log", "POST", log);
                Console.WriteLine("SendLog: posted {0} bytes", log.Length);
            }

            return entitlements;
        }

        private static void PlayPipeCallbacks(List<EntitlementUiWrapper> wrappers)
        {
            var pipe = new PipeServiceClient();
            pipe.Initialize();
            Console.WriteLine("Pipe channel: {0}", PipeServiceClient.CommChannelState);

            // The handlers are static, so they belong to the class rather than to this pipe
            // instance and stay set after this method returns.
            PipeServiceClient.OnSetEntitlementList = list => Console.WriteLine("OnSetEntitlementList: {0} entitlements", list.Count);
            PipeServiceClient.OnUpdateEntitlementUiState = (id, state, done, total) =>
                Console.WriteLine("OnUpdateEntitlementUiState: {0} {1} {2}/{3} bytes", id, state, done, total);
            PipeServiceClient.OnSetDeviceEntitlementUiState = state => Console.WriteLine("OnSetDeviceEntitlementUiState: {0}", state);
            PipeServiceClient.OnPingTrayApp = text =>
            {
                Console.WriteLine("OnPingTrayApp: {0}", text);
                return true;
            };
            PipeServiceClient.OnShowBalloonTip = (timeout, title, text, icon) =>
                Console.WriteLine("OnShowBalloonTip: {0}: {1} ({2}, {3} ms)", title, text, icon, timeout);

            // The list must be set before UpdateEntitlementUiState, which changes the wrapper with
            // the matching ID. Entitlement 1 goes to Transferring at 512 of 2048 bytes, which is
            // 25%. Entitlement 2 goes to Paused at 1 of 3 bytes, which is 33%.
            pipe.SetEntitlementList(wrappers);
            pipe.UpdateEntitlementUiState(1, EntitlementUiState.Transferring, 512, 2048);
            pipe.UpdateEntitlementUiState(2, EntitlementUiState.Paused, 1, 3);
            // Paused wrappers print their "(paused)" string, so entitlement 2 shows "33% complete
            // (paused)" and entitlement 1 shows "25% complete".
            foreach (var w in wrappers)
            {
                Console.WriteLine(
                    "{0} {1}: {2}",
                    w.Name,
                    w.State,
                    w.State == EntitlementUiState.Paused ? w.DownloadPercentagePausedString : w.DownloadPercentageString);
            }

            pipe.SetDeviceEntitlementUiState(DeviceEntitlementUiState.InProgress);
            // The result is whatever OnPingTrayApp returns, here true.
            Console.WriteLine("PingTrayApp: {0}", pipe.PingTrayApp("are you there?"));
            pipe.ShowBalloonTip(5000, "Downloads", "Office Suite is downloading", BalloonTipIcon.Info);
        }
    }
}
