/*
 * Calls the Paths node under Guid.Empty through the endpoint and checks that the list holds both a
 * service node and the test module's LoremIpsum node. It then reads the event log table for the
 * request's entry, logged from a loopback host.
 */
using System;
using System.Linq;
using Skeleton.Service.Data;
using Xunit;

namespace Skeleton.Tests
{
    [Collection("Service")]
    public class ServiceStartTests
    {
        readonly ServiceFixture fixture;

        public ServiceStartTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void PathsComeThroughTheEndpointWithTheModuleAndTheRequestIsLogged()
        {
            string[] paths = fixture.Call<string[]>("Skeleton.Service.Environment.Paths", null, Guid.Empty);

            Assert.Contains("Skeleton.Service.Environment.Paths", paths);
            Assert.Contains("Skeleton.Module.Test.LoremIpsum", paths);
            var logged = new SkeletonEntities().EventLogs.Where(e => e.Message == "Žádost o uzel 'Skeleton.Service.Environment.Paths'").ToList();
            // The host is stored as address and port, so only the address prefix is fixed.
            Assert.Contains(logged, e => e.Host.StartsWith("127.0.0.1:"));
        }
    }
}
