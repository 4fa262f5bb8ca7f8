/*
 * Drives TestServiceWorkspace through its commands as its view would, then waits for results the
 * workspace fills in after each command returns. The tests cover the path list, the echo reply
 * with the sent and received SOAP messages, the error XML of a failing node, per-leg trace
 * statistics, and the compression flag in both messages. Every test clears
 * SkeletonEnvironment.Context first and works on a new workspace.
 */
using System;
using System.Linq;
using Skeleton.Workspaces;
using Xunit;

namespace Skeleton.Tests
{
    /// <summary>
    /// The test application's workspace driven as its view drives it, against the service on loopback.
    /// </summary>
    [Collection("Service")]
    public class TestServiceWorkspaceTests
    {
        /// <summary>
        /// The echo request data as a DataContract-serialized string. The tests expect the reply's
        /// root element text to equal the string inside it.
        /// </summary>
        const string Echo = "<string xmlns=\"http://schemas.microsoft.com/2003/10/Serialization/\">ozvěna</string>";

        /// <summary>
        /// The fixture is not stored. Taking it ties the class to the shared service, and clearing
        /// the context drops whatever an earlier test left behind.
        /// </summary>
        public TestServiceWorkspaceTests(ServiceFixture fixture)
        {
            SkeletonEnvironment.Context = null;
        }

        /// <summary>
        /// Uses ClientCoreTests' wait, since the workspace's replies arrive after the command has
        /// returned.
        /// </summary>
        static void Wait(Func<bool> condition)
        {
            ClientCoreTests.Wait(condition);
        }

        [Fact]
        public void GetPathsFillsThePathList()
        {
            var workspace = new TestServiceWorkspace();

            workspace.GetPathsCommand.Execute(null);

            Wait(() => workspace.Paths != null);
            Assert.Contains("Skeleton.Echo", workspace.Paths);
        }

        [Fact]
        public void RequestShowsTheReplyAndTheSoapMessages()
        {
            // The request is built from the selected pattern through InsertPatternCommand rather
            // than by setting RequestData directly.
            var workspace = new TestServiceWorkspace { Path = "Skeleton.Echo", SelectedPattern = Echo };
            workspace.InsertPatternCommand.Execute(null);

            workspace.RequireCommand.Execute(null);

            // Both documents are set once the reply is in. Waiting on both keeps the test from
            // reading one before the other exists.
            Wait(() => workspace.ReplyDocument != null && workspace.ReceivedMessageDocument != null);
            Assert.Equal("ozvěna", workspace.ReplyDocument.DocumentElement.InnerText);
            // ReplyData is the reply as multi-line text, beside the parsed documents.
            Assert.Contains(Environment.NewLine, workspace.ReplyData);
            Assert.Equal("Envelope", workspace.SentMessageDocument.DocumentElement.LocalName);
            Assert.Contains("Skeleton.Echo", workspace.SentMessageDocument.OuterXml);
            Assert.Contains("RequestResponse", workspace.ReceivedMessageDocument.OuterXml);

            workspace.ClearRequestDataCommand.Execute(null);
            Assert.Null(workspace.RequestData);
        }

        [Fact]
        public void FailingNodeShowsTheErrorsXml()
        {
            var workspace = new TestServiceWorkspace { Path = "Module.Test.Exception" };

            workspace.RequireCommand.Execute(null);

            // A failing node still yields a reply document, whose root is the Error element with
            // the server's message in it.
            Wait(() => workspace.ReplyDocument != null);
            Assert.Equal("Error", workspace.ReplyDocument.DocumentElement.LocalName);
            Assert.Contains("Způsobil jsi vyjímku na serveru!", workspace.ReplyData);
        }

        [Fact]
        public void TracingGathersStatisticsPerLeg()
        {
            var workspace = new TestServiceWorkspace { Path = "Skeleton.Echo", RequestData = Echo, Trace = true };

            workspace.RequireCommand.Execute(null);
            Wait(() => workspace.ReplyDocument != null);
            // Clearing ReplyDocument lets the second wait see the second reply. Two traced runs
            // give each leg two durations.
            workspace.ReplyDocument = null;
            workspace.RequireCommand.Execute(null);
            Wait(() => workspace.ReplyDocument != null);

            var echo = workspace.Statistics.Statistics.Single(s => s.Name == "Skeleton.Echo");
            // Statistics are grouped by node name, with one snap per leg in this order.
            Assert.Equal(new[] { "Transfer from client to server", "Process on server", "Transfer from server to client" }, echo.Snaps.Select(s => s.Vector));
            Assert.All(echo.Snaps, s => Assert.Equal(2, s.Durations.Length));
        }

        [Fact]
        public void CompressionSwitchReachesTheMessages()
        {
            foreach (bool compress in new[] { false, true })
            {
                var workspace = new TestServiceWorkspace { Path = "Skeleton.Echo", RequestData = Echo, CompressData = compress };

                workspace.RequireCommand.Execute(null);

                Wait(() => workspace.ReplyDocument != null && workspace.ReceivedMessageDocument != null);
                Assert.Equal("ozvěna", workspace.ReplyDocument.DocumentElement.InnerText);
                // For example "Compressed>true<", the closing end of the flag element as it
                // appears in the serialized XML. It must appear in both the sent and the received
                // message.
                string flag = string.Format("Compressed>{0}<", compress.ToString().ToLower());
                Assert.Contains(flag, workspace.SentMessageDocument.OuterXml);
                Assert.Contains(flag, workspace.ReceivedMessageDocument.OuterXml);
            }
        }
    }
}
