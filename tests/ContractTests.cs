namespace Torritix.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;
    using System.ServiceModel.Web;
    using System.Text;
    using Torritix.CDA.ClientServices.Contracts;
    using Torritix.CDA.DigitalFulfillment.Contracts;
    using Torritix.CDA.Entitlement.Contracts;
    using Torritix.CDA.Entitlement.Contracts.Enums;
    using Torritix.CDA.Entitlement.Contracts.Models;
    using Torritix.Stubs;
    using Xunit;

    /// <summary>
    /// What crosses the wire through WebChannelFactory and each contract's attributes.
    /// </summary>
    public class ContractTests : IDisposable
    {
        private readonly string baseAddress;
        /// <summary>
        /// Starts empty so Dispose has nothing to close if a test fails before opening hosts; each
        /// test replaces it with the hosts it opens.
        /// </summary>
        private List<WebServiceHost> hosts = new List<WebServiceHost>();

        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own port. Binding to port 0
        /// lets the system choose a free one, which is read back before the listener is stopped.
        /// </summary>
        public ContractTests()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            baseAddress = string.Format("http://127.0.0.1:{0}/", ((IPEndPoint)listener.LocalEndpoint).Port);
            listener.Stop();
        }

        public void Dispose()
        {
            hosts.ForEach(h => h.Close());
        }

        [Fact]
        public void EntitlementServiceCarriesDtosQueryValuesAndEnums()
        {
            var service = new EntitlementService();
            // Enums, nested lists and a bool are filled in so the round trip checks each kind of
            // member.
            service.Add("A-1", new EntitlementDTO
            {
                ID = 4,
                PackageID = 12,
                Name = "Suite",
                Status = EnumEntitlementStatus.StopShip,
                DownloadStatus = EnumDownloadStatus.InstallinginProgress,
                Attributes = new List<AttributeDTO> { new AttributeDTO { Name = "Edition", Value = "Pro", Required = true } },
                Bindings = new List<BindingDTO> { new BindingDTO { DeviceID = "D-9", DeviceType = "Laptop" } },
            });
            hosts = StubHosts.Open(baseAddress, service);
            var client = StubHosts.Connect<IDEEExternalServices>(baseAddress);

            // Assert.Single returns the only element and fails if there are zero or several.
            var entitlement = Assert.Single(client.GetEntitlements("A-1"));
            Assert.Equal(4, entitlement.ID);
            Assert.Equal(12, entitlement.PackageID);
            Assert.Equal(EnumEntitlementStatus.StopShip, entitlement.Status);
            Assert.Equal(EnumDownloadStatus.InstallinginProgress, entitlement.DownloadStatus);
            Assert.True(Assert.Single(entitlement.Attributes).Required);
            Assert.Equal("Laptop", Assert.Single(entitlement.Bindings).DeviceType);
            // Asset A-1 exists but has no entitlement 5, which gives PackageNotFound.
            Assert.Equal(EnumRequestStatus.PackageNotFound, client.RequestDownload("A-1", 5));
            Assert.True(client.UpdateDownloadStatus("A-1", 4, EnumDownloadStatus.InstalledWithError));
            // The host was given this very service object, so the status changed over the wire
            // shows up through Find on it.
            Assert.Equal(EnumDownloadStatus.InstalledWithError, service.Find("A-1", 4).DownloadStatus);
            // The ping text contains the current time, so only its presence is checked.
            Assert.False(string.IsNullOrEmpty(client.FIM_Ping()));
        }

        [Fact]
        public void FulfillmentServiceAnswersAtBothPathsAndTakesMetrics()
        {
            var service = new FulfillmentService();
            var download = new DigitalDownload { DigitalDownloadID = 77, Category = DownloadCategory.Client, Size = 4096 };
            download.DownloadLocations.Add("http://127.0.0.1/a.msi");
            download.InstallInstructions.Add(new DDInstallInstruction { InstructionType = InstructType.RegistryKey, InstructionValue = "HKLM" });
            download.Locales.Add(new DDLocalization { Culture = "fr-FR", LocalizedTitle = "Suite" });
            download.SecurityAttributes.Add(new DDSecurityAttribute { SecurityType = "SHA1", SecurityAttribute = "ab12" });
            service.Add("X-1", download);
            hosts = StubHosts.Open(baseAddress, service);

            var first = StubHosts.Connect<IDFEExternal>(baseAddress);
            // Both contracts are hosted at separate addresses by one service, so each must return
            // the same download with all its nested lists intact.
            foreach (var received in new[] { first.GetPendingDownloads("X-1"), StubHosts.Connect<IDFEExternal2>(baseAddress).GetPendingDownloads("X-1") })
            {
                var d = Assert.Single(received);
                Assert.Equal(77, d.DigitalDownloadID);
                Assert.Equal(DownloadCategory.Client, d.Category);
                Assert.Equal("http://127.0.0.1/a.msi", Assert.Single(d.DownloadLocations));
                Assert.Equal(InstructType.RegistryKey, Assert.Single(d.InstallInstructions).InstructionType);
                Assert.Equal("fr-FR", Assert.Single(d.Locales).Culture);
                Assert.Equal("ab12", Assert.Single(d.SecurityAttributes).SecurityAttribute);
            }

            first.SubmitMetrics(new List<DFEMetric> { new DFEMetric(), new DFEMetric() });
            // Counted on the service object, since SubmitMetrics returns nothing to the client.
            Assert.Equal(2, service.ReceivedMetrics.Count);
        }

        [Fact]
        public void ClientSupportBindsRegionClientAndBody()
        {
            var service = new ClientSupportService();
            service.SetRegionalConfig("EU", "poll=30");
            hosts = StubHosts.Open(baseAddress, service);
            var client = StubHosts.Connect<IClientSupport>(baseAddress);

            Assert.Equal("poll=30", client.GetRegionalConfig("EU"));
            client.QueueClientBits("C-3");
            // QueueClientBits marks only downloads, so C-3 gives Downloads, and C-4, never marked,
            // gives None.
            Assert.Equal(WorkPendingEnum.Downloads, client.GetHasWork("C-3"));
            Assert.Equal(WorkPendingEnum.None, client.GetHasWork("C-4"));
        }

        [Fact]
        public void SendLogReceivesTheRawBody()
        {
            var service = new ClientSupportService();
            hosts = StubHosts.Open(baseAddress, service);
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/octet-stream";
                // Posted as a raw octet-stream body. The test expects the exact text, newline
                // included, as the single received log.
                web.UploadData(baseAddress + "ILoggingService/v1/Client/Log", "POST", Encoding.UTF8.GetBytes("line one\nline two"));
            }

            Assert.Equal("line one\nline two", Assert.Single(service.ReceivedLogs));
        }
    }
}
