/*
 * Exercises the client proxy and WCF client against the service hosted by the shared fixture. The
 * tests cover typed replies through callbacks, errors raised as events and shown as error dialogs
 * on the workspace, a trace that ends with the client's point, and the compression flag in the
 * wire messages. Replies arrive on other threads, so each test stores the callback argument in a
 * local and waits for it with Wait.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Skeleton.Contracts;
using Skeleton.Dialogs;
using Skeleton.Service;
using Skeleton.Service.Tracing;
using Skeleton.Workspaces;
using Xunit;

namespace Skeleton.Tests
{
    /// <summary>
    /// The client core's proxy and WCF client against the service on loopback.
    /// </summary>
    [Collection("Service")]
    public class ClientCoreTests
    {
        public ClientCoreTests(ServiceFixture fixture)
        {
            // Setting null makes the next read of Context create a fresh anonymous context, so a
            // login in one test does not carry into the next.
            SkeletonEnvironment.Context = null;
        }

        /// <summary>
        /// Polls the condition until it holds; after 30 seconds the test fails with the given
        /// message.
        /// </summary>
        internal static void Wait(Func<bool> condition)
        {
            // The callbacks change the workspaces on other threads; a look that meets a change halfway looks again.
            Func<bool> look = () =>
            {
                try { return condition(); }
                catch (InvalidOperationException) { return false; }
            };
            Assert.True(SpinWait.SpinUntil(look, TimeSpan.FromSeconds(30)), "the callback did not come");
        }

        /// <summary>
        /// A workspace with nothing of its own, used here to reach a workspace's client proxy and
        /// dialog list.
        /// </summary>
        sealed class ProbeWorkspace : Workspace
        {
        }

        [Fact]
        public void TypedRequestComesBackThroughTheCallback()
        {
            RequestCallbackArgument<string[]> reply = null;

            new SkeletonClientProxy().Request<string[]>("Service.Environment.Paths", c => reply = c);

            Wait(() => reply != null);
            Assert.False(reply.IsError);
            Assert.Contains("Skeleton.Module.Test.Sleep", reply.Data);
        }

        [Fact]
        public void NodeOrTransportErrorRaisesErrorAndShowsAnErrorDialogOverTheWorkspace()
        {
            var workspace = new ProbeWorkspace();
            SkeletonEnvelope raised = null;
            RequestCallbackArgument reply = null;
            workspace.ClientProxy.Error += (s, e) => raised = e.Envelope;

            // The test module's Exception node fails on the server. That one failure must reach
            // the callback, the proxy's Error event and a single ErrorDialog on the workspace.
            workspace.ClientProxy.Request("Module.Test.Exception", null, c => reply = c);

            Wait(() => reply != null);
            Assert.True(reply.IsError);
            Assert.Equal("Způsobil jsi vyjímku na serveru!", reply.Error.Message);
            Assert.Equal(reply.Error.Message, raised.Error.Message);
            Assert.Equal("Způsobil jsi vyjímku na serveru!", ((ErrorDialog)workspace.Dialogs.Single()).Message);

            var unreachable = new ProbeWorkspace();
            // The client is pointed at an address where the test expects no service to answer, so
            // the failure comes from transport rather than a node; the dialog's details must then
            // equal the error's detailed message.
            unreachable.ClientProxy.ServiceClient.Endpoint.Address = new EndpointAddress("http://localhost:1/SkeletonService");
            RequestCallbackArgument<string> failed = null;

            unreachable.ClientProxy.Request<string>("Skeleton", c => failed = c);

            Wait(() => failed != null);
            Assert.True(failed.IsError);
            Assert.Equal(failed.Error.DetailedMessage, ((ErrorDialog)unreachable.Dialogs.Single()).Details);
        }

        [Fact]
        public void TraceEndsWithTheClientsPointAfterTheServers()
        {
            var proxy = new SkeletonClientProxy { Trace = true };
            Trace trace = null;
            proxy.Replying += (s, e) => trace = e.Envelope.Trace;
            RequestCallbackArgument<string> reply = null;

            proxy.Request<string>("Skeleton.Echo", "stopa", c => reply = c);

            Wait(() => reply != null);
            Assert.Equal("stopa", reply.Data);
            // Expected layers: the client's outgoing point, two server points, then the client's
            // point for the reply, which is the one whose direction is In.
            Assert.Equal(new[] { TraceLayer.Client, TraceLayer.Server, TraceLayer.Server, TraceLayer.Client }, trace.Select(p => p.Layer).ToArray());
            Assert.Equal(TraceDirection.In, trace.Last().Direction);
        }

        [Fact]
        public void CompressionFollowsTheProxysSwitch()
        {
            foreach (bool compress in new[] { false, true })
            {
                var proxy = new SkeletonClientProxy { CompressData = compress };
                string sent = null, received = null;
                proxy.SendingMessage += (s, e) => sent = e.Message.ToString();
                proxy.ReceivingMessage += (s, e) => received = e.Message.ToString();
                RequestCallbackArgument<string> reply = null;

                proxy.Request<string>("Skeleton.Echo", "komprese", c => reply = c);

                Wait(() => reply != null);
                Assert.Equal("komprese", reply.Data);
                // For compress = true the flag reads Compressed>true<, and for false it reads
                // Compressed>false<; both the request and the reply must carry it.
                string flag = string.Format("Compressed>{0}<", compress.ToString().ToLower());
                Assert.Contains(flag, sent);
                Assert.Contains(flag, received);
                // The echoed text is readable in the reply's message only when compression is off.
                Assert.Equal(!compress, received.Contains("komprese"));
            }
        }
    }
}
