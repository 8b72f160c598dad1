/*
 * Exercises PipeServiceClient with no Windows service on the other end of the pipe, so these tests
 * show how it behaves when the channel is not open. One client from the fixture serves every test.
 * The callbacks and CommChannelState are static, so they are shared across tests, and Dispose
 * clears the handlers a test sets.
 */
namespace Torritix.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading;
    using log4net.Appender;
    using log4net.Config;
    using Torritix.Svdc.NamedPipe;
    using Xunit;

    /// <summary>
    /// The constructor tries to connect 20 times, so one client serves the whole class.
    /// </summary>
    public class PipeServiceClientFixture
    {
        public PipeServiceClient Client { get; } = new PipeServiceClient();
    }

    public class PipeServiceClientTests : IClassFixture<PipeServiceClientFixture>, IDisposable
    {
        private readonly PipeServiceClient client;

        public PipeServiceClientTests(PipeServiceClientFixture fixture)
        {
            client = fixture.Client;
        }

        /// <summary>
        /// The handlers are static and would otherwise carry into later tests that expect none.
        /// </summary>
        public void Dispose()
        {
            PipeServiceClient.OnPingTrayApp = null;
            PipeServiceClient.OnUpdateEntitlementUiState = null;
        }

        [Fact]
        public void WithNoServiceTheChannelIsNotOpenedAndCallsFail()
        {
            // With no service running, the channel never reaches Opened, and
            // IsEntitlementInstalled answers false rather than throwing.
            Assert.NotEqual(CommunicationState.Opened, PipeServiceClient.CommChannelState);
            Assert.False(PipeServiceClient.IsEntitlementInstalled(3));
        }

        [Fact]
        public void BackgroundCommandsThatFailAreLoggedInsteadOfEndingTheProcess()
        {
            var appender = new MemoryAppender();
            // Adds the memory appender to log4net's root so the client's log events can be
            // counted.
            BasicConfigurator.Configure(appender);
            Func<int> logged = () => appender.GetEvents().Count(e => e.RenderedMessage.Contains("background"));

            PipeServiceClient.UploadLogs();
            PipeServiceClient.PauseDownload(1);
            // Polls every 100 ms for at most 5 seconds until both failures are logged, since the
            // commands run in the background.
            for (var i = 0; i < 50 && logged() < 2; i++)
            {
                Thread.Sleep(100);
            }

            Assert.Equal(2, logged());
        }

        [Fact]
        public void UpdateEntitlementUiStateChangesTheMatchingWrapper()
        {
            var first = new EntitlementUiWrapper { ID = 1 };
            var second = new EntitlementUiWrapper { ID = 2 };
            client.SetEntitlementList(new List<EntitlementUiWrapper> { first, second });
            string received = null;
            PipeServiceClient.OnUpdateEntitlementUiState = (id, state, done, total) => received = id + " " + state + " " + done + "/" + total;

            client.UpdateEntitlementUiState(2, EntitlementUiState.Paused, 30, 120);

            // Only the wrapper with ID 2 changes; the first keeps its default Unknown state.
            Assert.Equal(EntitlementUiState.Unknown, first.State);
            Assert.Equal(EntitlementUiState.Paused, second.State);
            // 30 of 120 bytes is 25%.
            Assert.Equal(25, second.DownloadPercentage);
            Assert.Equal("2 Paused 30/120", received);
        }

        [Fact]
        public void PingTrayAppAnswersFalseUnlessTheHandlerSaysTrue()
        {
            // With no handler the answer is false, and a handler that throws also gives false
            // rather than an exception.
            Assert.False(client.PingTrayApp("ping"));
            PipeServiceClient.OnPingTrayApp = text => text == "ping";
            Assert.True(client.PingTrayApp("ping"));
            PipeServiceClient.OnPingTrayApp = text => { throw new InvalidOperationException(); };
            Assert.False(client.PingTrayApp("ping"));
        }
    }
}
