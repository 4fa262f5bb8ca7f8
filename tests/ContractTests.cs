/*
 * Checks contract logic that needs no service: how Allow, Deny and inherited permits interact in a
 * permission tree, that linearizing the tree keeps every node, and how TracingStatistics turns
 * traces into per-leg durations.
 */
using System;
using System.Linq;
using Skeleton.Contracts;
using Skeleton.Service.Tracing;
using Xunit;

namespace Skeleton.Tests
{
    public class ContractTests
    {
        [Fact]
        public void AllowAndDenyExcludeEachOtherAndPermitIsInherited()
        {
            var child = new PermissionContract();
            var parent = new PermissionContract { Successors = { child } };
            var permissions = new UserPermissionsContract { Permissions = { parent } };

            // The child has no setting of its own, and after Initialize it is expected to hold a
            // permit.
            permissions.Initialize();
            Assert.True(child.HasPermit);

            // Setting Deny clears Allow on the same node, and a denying parent takes away the
            // child's inherited permit.
            parent.Deny = true;
            Assert.False(parent.Allow);
            Assert.False(child.HasPermit);

            // An explicit Allow on the child outweighs the parent's Deny.
            child.Allow = true;
            Assert.True(child.HasPermit);
            child.Deny = true;
            Assert.False(child.Allow);

            // Allowing the parent again does not restore the child's permit, because the child's
            // own Deny now decides.
            parent.Allow = true;
            Assert.False(parent.Deny);
            Assert.False(child.HasPermit);
        }

        [Fact]
        public void LinearizedListHoldsEveryPermissionOfTheTree()
        {
            var leaf = new PermissionContract { PermissionID = Guid.NewGuid() };
            var middle = new PermissionContract { PermissionID = Guid.NewGuid(), Successors = { leaf } };
            var second = new PermissionContract { PermissionID = Guid.NewGuid() };
            var permissions = new UserPermissionsContract { Permissions = { middle, second } };

            var list = permissions.ToLinearizedPermissionsList();

            // Two roots and one nested leaf give three entries; comparing sorted ids ignores the
            // order of the list.
            Assert.Equal(3, list.Count);
            Assert.Equal(new[] { middle, leaf, second }.Select(p => p.PermissionID).OrderBy(g => g), list.Select(p => p.PermissionID).OrderBy(g => g));
        }

        [Fact]
        public void AddTraceGathersDurationsPerLeg()
        {
            DateTime t = DateTime.UtcNow;
            Func<TraceLayer, double, TracePoint> point = (layer, ms) => new TracePoint { Layer = layer, TimeStamp = t.AddMilliseconds(ms) };
            var statistics = new TracingStatistics();

            // The first trace has the client at 0, the server at 10 and 15, and the client at 35,
            // giving legs of 10, 5 and 20 ms; the second trace gives 30, 1 and 1 ms.
            statistics.AddTrace("Echo", new Trace { point(TraceLayer.Client, 0), point(TraceLayer.Server, 10), point(TraceLayer.Server, 15), point(TraceLayer.Client, 35) });
            statistics.AddTrace("Echo", new Trace { point(TraceLayer.Client, 0), point(TraceLayer.Server, 30), point(TraceLayer.Server, 31), point(TraceLayer.Client, 32) });

            TraceStatistics echo = statistics.Statistics.Single();
            Assert.Equal("Echo", echo.Name);
            Assert.Equal(new[] { "Transfer from client to server", "Process on server", "Transfer from server to client" }, echo.Snaps.Select(s => s.Vector));
            // Both traces share the name Echo, so they land in one entry, and each snap holds one
            // duration per trace, in the order the traces were added.
            Assert.Equal(new[] { 10.0, 30.0 }, echo.Snaps[0].Durations.Select(d => d.TotalMilliseconds));
            Assert.Equal(new[] { 20.0, 1.0 }, echo.Snaps[2].Durations.Select(d => d.TotalMilliseconds));

            // A single-point trace has no legs and is rejected, as is a null trace.
            Assert.Throws<ArgumentOutOfRangeException>(() => statistics.AddTrace("Echo", new Trace { point(TraceLayer.Client, 0) }));
            Assert.Throws<ArgumentNullException>(() => statistics.AddTrace("Echo", null));
        }
    }
}
