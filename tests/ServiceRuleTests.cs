/*
 * Checks the service's shared rules through ServiceFixture: which sessions are refused, how
 * permission entries along a node path decide access, how failures turn into a SkeletonError, how
 * a client's trace gains server points, and how crates are compressed and split. Each test sends
 * through fixture.Send or fixture.Call with a session from fixture.Login. Some tests reach into
 * the live service's SessionManager or UserManager and change its state directly, so the class
 * sits in the "Service" collection and xUnit does not run it in parallel with the other users of
 * the fixture. Tests that change shared state either restore it or work on a freshly inserted
 * account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Skeleton.Contracts;
using Skeleton.Service.Tracing;
using Skeleton.Service.User;
using Xunit;

namespace Skeleton.Tests
{
    /// <summary>
    /// The rules every node rests on: sessions, permissions, errors, tracing and the data crate.
    /// </summary>
    [Collection("Service")]
    public class ServiceRuleTests
    {
        /// <summary>
        /// Permission ids used by the rule test: its assertions rely on an entry for the first one
        /// governing the whole "Skeleton" path, and an entry for the second governing
        /// "Skeleton.Echo" alone.
        /// </summary>
        static readonly Guid RootPermission = new Guid("79E0309A-9537-4A9B-8523-3BFC6919F5A5");
        static readonly Guid EchoPermission = new Guid("75E9D6F6-94E4-4B77-A4C4-E4C657FACA80");

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh admin session.
        /// That login uses an empty password, which the password tests below must leave unchanged.
        /// </summary>
        readonly ServiceFixture fixture;
        readonly Guid admin;

        public ServiceRuleTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
            admin = fixture.Login("admin", "");
        }

        [Fact]
        public void MissingOrUnknownSessionIsRefused()
        {
            // The session stored under Guid.Empty is taken out for this test, so Guid.Empty is as
            // unknown as a random id. The finally block adds the same object back, because other
            // tests call with Guid.Empty.
            var anonymous = fixture.Service.SessionManager.GetSession(Guid.Empty);
            fixture.Service.SessionManager.Sessions.Remove(anonymous);
            try
            {
                // Both the empty id and a new random id must get the same answer: an error reply
                // whose message starts with the session refusal text and carries no data.
                foreach (Guid session in new[] { Guid.Empty, Guid.NewGuid() })
                {
                    SkeletonEnvelope reply = fixture.Send("Skeleton.Echo", "x", session);
                    Assert.True(reply.IsError);
                    Assert.StartsWith("Neplatné sezení!", reply.Error.Message);
                    Assert.Null(reply.Data);
                }
            }
            finally
            {
                fixture.Service.SessionManager.Sessions.Add(anonymous);
            }
        }

        [Fact]
        public void NearestNodeUpTheTreeWithAnEntryDecides()
        {
            // The random eight-character suffix keeps repeated runs against the same database from
            // clashing with a user left by an earlier run.
            var account = new UserAccount { UserName = "prava." + Guid.NewGuid().ToString("N").Substring(0, 8) };
            fixture.Call<UpdateUserAccountResult>("Service.Users.Insert", account, admin);
            Guid session = fixture.Login(account.UserName, "");
            // This is the live User object held by the manager, so replacing its Permissions
            // changes what the service checks on the very next request, with no save.
            User user = fixture.Service.UserManager.GetUser(account.UserName);
            Func<string, bool> refused = path => fixture.Send(path, "x", session).IsError;

            // With no entries the new user may call Echo, so every refusal below comes from the
            // entries the test sets.
            Assert.False(refused("Skeleton.Echo"));

            // A deny at the root reaches every node beneath it, Echo and Environment.Paths alike,
            // and the refusal carries the permission message.
            user.Permissions = new List<Permission> { new Permission { PermissionID = RootPermission, Deny = true } };
            Assert.True(refused("Skeleton.Echo"));
            Assert.True(refused("Skeleton.Service.Environment.Paths"));
            Assert.Contains("nemá dostatečné oprávnění", fixture.Send("Skeleton.Echo", "x", session).Error.Message);

            // Echo's own allow is nearer than the root's deny, so Echo passes while "Skeleton"
            // itself stays refused.
            user.Permissions.Add(new Permission { PermissionID = EchoPermission, Allow = true });
            Assert.False(refused("Skeleton.Echo"));
            Assert.True(refused("Skeleton"));

            // The reverse case, with an allow at the root and a deny on Echo: the nearer deny wins
            // for Echo, and the root allow wins for "Skeleton".
            user.Permissions = new List<Permission> { new Permission { PermissionID = RootPermission, Allow = true }, new Permission { PermissionID = EchoPermission, Deny = true } };
            Assert.True(refused("Skeleton.Echo"));
            Assert.False(refused("Skeleton"));
        }

        [Fact]
        public void FailureComesBackAsTheInnermostUnsuppressedSkeletonException()
        {
            // A node that throws on the server still comes back as an error envelope, carrying the
            // server's message and Error severity.
            SkeletonEnvelope reply = fixture.Send("Module.Test.Exception", null, admin);
            Assert.True(reply.IsError);
            Assert.Equal("Způsobil jsi vyjímku na serveru!", reply.Error.Message);
            Assert.Equal(EventSeverity.Error, reply.Error.Severity);

            // An unknown path is also an error reply, with its own message.
            SkeletonEnvelope unknown = fixture.Send("Skeleton.Nothing", null, admin);
            Assert.Equal("Neplatný uzel!", unknown.Error.Message);

            // In this chain of three, SkeletonError settles on the middle exception, so both the
            // message and the FailureAudit severity come from it rather than from the outer one
            // (flag true) or the inner one (no flag).
            var inner = new SkeletonException("vnitřní", EventSeverity.Warning);
            var middle = new SkeletonException("prostřední", EventSeverity.FailureAudit, inner, false);
            var error = new SkeletonError(new SkeletonException("vnější", EventSeverity.Error, middle, true));
            Assert.Equal("prostřední", error.Message);
            Assert.Equal(EventSeverity.FailureAudit, error.Severity);

            // An exception that is not a SkeletonException gets the general message, and its own
            // text shows up in DetailedMessage instead.
            var general = new SkeletonError(new InvalidOperationException("detail"));
            Assert.Equal("Nastala neznámá chyba!", general.Message);
            Assert.Contains("detail", general.DetailedMessage);
        }

        [Fact]
        public void TraceGetsTheServerPointsInTheClientsTime()
        {
            // The client stamp is set a minute ahead of the server clock. Server points at or
            // after it can only mean the server stamps were moved into the client's time rather
            // than left in the server's own.
            DateTime clientStart = DateTime.UtcNow.AddMinutes(1);
            var trace = new Trace { new TracePoint { Layer = TraceLayer.Client, Direction = TraceDirection.Out, TimeStamp = clientStart } };

            Trace reply = fixture.Send("Skeleton.Echo", "x", admin, trace: trace).Trace;

            // The server keeps the client's Out point and appends an In point on arrival and an
            // Out point on leaving.
            Assert.Equal(new[] { TraceLayer.Client, TraceLayer.Server, TraceLayer.Server }, reply.Select(p => p.Layer).ToArray());
            Assert.Equal(new[] { TraceDirection.Out, TraceDirection.In, TraceDirection.Out }, reply.Select(p => p.Direction).ToArray());
            Assert.True(reply[1].TimeStamp >= clientStart);
            Assert.True(reply[2].TimeStamp >= reply[1].TimeStamp);
            // A request without a trace gets a reply without one.
            Assert.Null(fixture.Send("Skeleton.Echo", "x", admin).Trace);
        }

        [Fact]
        public void ReplyIsCompressedExactlyWhenAskedAndLongCratesSplit()
        {
            foreach (bool compress in new[] { false, true })
            {
                // LoremIpsum is asked for 3000 words, and the reply's Compressed flag must match
                // the request's flag both ways. The last entry in fixture.Sent must show the same
                // flag.
                SkeletonEnvelope reply = fixture.Send("Module.Test.LoremIpsum", 3000, admin, compress);
                Assert.Equal(compress, reply.Data.Compressed);
                Assert.Equal(3000, ContractSerializer.Deserialize<string>(reply.Data).Split(' ').Length);
                Assert.Equal(compress, fixture.Sent.Last().Data.Compressed);
            }

            // 20000 uncompressed characters split into parts of at most 8192: 8192 + 8192 + 3616 =
            // 20000.
            string content = new string('a', 20000);
            var crate = new SkeletonCrate(content) { Compressed = false };
            Assert.Equal(new[] { 8192, 8192, 3616 }, crate.Parts.Select(p => p.Length));
            // A round trip through ContractSerializer joins the parts back into the same content.
            var copy = (SkeletonCrate)ContractSerializer.Deserialize(typeof(SkeletonCrate), ContractSerializer.Serialize(typeof(SkeletonCrate), crate));
            Assert.Equal(content, copy.Content);
            // The untyped crate with default settings reports Quantity 1. The typed uncompressed
            // crate holds the serialized string, so its ContentWeight equals the serialized length
            // and its Quantity is 3.
            Assert.Equal(1, new SkeletonCrate(content).Quantity);
            var typed = new SkeletonCrate<string>(content) { Compressed = false };
            Assert.Equal(3, typed.Quantity);
            Assert.Equal(ContractSerializer.Serialize(typeof(string), content).Length, typed.ContentWeight);
        }

        [Fact]
        public void LoginFailsForAnUnknownUserOrAWrongPassword()
        {
            // Login requests go out under Guid.Empty. An unknown name and a wrong password each
            // fail with their own message, and the failed login hands out no session.
            LoginResult unknown = fixture.Call<LoginResult>("Service.Login", new LoginRequisites { UserName = "nikdo", Password = "" }, Guid.Empty);
            Assert.False(unknown.Success);
            Assert.Equal("Neplatný uživatel!", unknown.Message);

            LoginResult wrong = fixture.Call<LoginResult>("Service.Login", new LoginRequisites { UserName = "admin", Password = "špatné" }, Guid.Empty);
            Assert.False(wrong.Success);
            Assert.Equal("Neplatné heslo!", wrong.Message);
            Assert.Equal(Guid.Empty, wrong.Session);
        }

        [Fact]
        public void PasswordUpdateRefusesAWrongOriginalAndAnEmptyNewPassword()
        {
            // A wrong original password, an empty new password and an unknown user are each
            // refused with their own message.
            SkeletonResult wrong = fixture.Call<SkeletonResult>("Service.Users.Password.Update", new UpdatePasswordRequisites { UserName = "admin", OriginalPassword = "x", NewPassword = "y" }, admin);
            Assert.False(wrong.Success);
            Assert.Equal("Neplatné původní heslo!", wrong.Message);

            SkeletonResult empty = fixture.Call<SkeletonResult>("Service.Users.Password.Update", new UpdatePasswordRequisites { UserName = "admin", OriginalPassword = "", NewPassword = "" }, admin);
            Assert.False(empty.Success);
            Assert.Equal("Neplatné nové heslo!", empty.Message);
            // Logs admin in again with the empty password, which depends on the refused updates
            // having left that password as it was.
            fixture.Login("admin", "");

            SkeletonResult unknown = fixture.Call<SkeletonResult>("Service.Users.Password.Update", new UpdatePasswordRequisites { UserName = "nikdo", OriginalPassword = "", NewPassword = "y" }, admin);
            Assert.False(unknown.Success);
            Assert.Equal("Neplatný uživatel!", unknown.Message);
        }
    }
}
