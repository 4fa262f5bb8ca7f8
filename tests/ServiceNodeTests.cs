/*
 * Calls service nodes through the shared fixture and checks the replies. It covers the root and
 * echo nodes, node descriptions, the event log, login and logout, account insert, update and
 * delete, password changes, permission trees and the test module's nodes. Tests that change
 * accounts first insert a user whose name has a random suffix, so they do not collide with one
 * another or with accounts left from earlier runs. Where a change must persist,
 * UserManagerReloaded reads the account back through a UserManager initialized apart from the
 * service's own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Skeleton.Contracts;
using Skeleton.Service.User;
using Xunit;

namespace Skeleton.Tests
{
    /// <summary>
    /// One test a node, called as the client calls it: the argument in the envelope's crate, a session in the header.
    /// </summary>
    [Collection("Service")]
    public class ServiceNodeTests
    {
        readonly ServiceFixture fixture;
        readonly Guid admin;

        public ServiceNodeTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
            // xUnit builds a new instance for each test, so every test logs in as admin afresh,
            // with the empty password.
            admin = fixture.Login("admin", "");
        }

        UserAccount Insert(string userName)
        {
            // Eight hex digits of a new Guid keep names unique: for novak, the name is novak
            // followed by a dot and those digits.
            var account = new UserAccount { UserName = userName + "." + Guid.NewGuid().ToString("N").Substring(0, 8), FirstName = "Jan", LastName = "Novák" };
            Assert.True(fixture.Call<UpdateUserAccountResult>("Service.Users.Insert", account, admin).Success);
            return account;
        }

        [Fact]
        public void RootNodeIdentifiesTheSystem()
        {
            Assert.Equal("Služba informačního systému Skeleton®", fixture.Call<string>("Skeleton", null, admin));
        }

        [Fact]
        public void EchoReturnsItsArgument()
        {
            Assert.Equal("ozvěna", fixture.Call<string>("Skeleton.Echo", "ozvěna", admin));
        }

        [Fact]
        public void NodesDescribeEveryNode()
        {
            var nodes = fixture.Call<List<NodeContract>>("Service.Environment.Nodes", null, admin);

            NodeContract sleep = nodes.Single(n => n.Path == "Skeleton.Module.Test.Sleep");
            Assert.Equal("Uspání vlákna serveru na n ms.", sleep.Description);
            Assert.Equal("String Module_Test_Sleep(Int32)", sleep.EntryMethod);
            Assert.Equal("Skeleton.Interfaces.NodeInterface", sleep.Class);
            Assert.Equal("Skeleton.Module.Test.dll", sleep.Module);
            // Each path listed by Service.Environment.Paths is expected to have exactly one
            // description, so the two counts must match.
            Assert.Equal(fixture.Call<string[]>("Service.Environment.Paths", null, admin).Length, nodes.Count);
        }

        [Fact]
        public void EventLogsListTheDayNewestFirst()
        {
            // The echo request comes first so that today's log holds at least one entry from this
            // test.
            fixture.Call<string>("Skeleton.Echo", "deník", admin);

            var logs = fixture.Call<List<EventLogContract>>("Service.EventLogs", new EventLogFilterContract { Date = DateTime.UtcNow }, admin);
            Assert.Contains(logs, l => l.Message == "Žádost o uzel 'Skeleton.Echo'" && l.Severity == EventSeverity.Information);
            // The reply's ids are compared with the same ids sorted by timestamp, newest first,
            // which checks the order.
            Assert.Equal(logs.OrderByDescending(l => l.TimeStamp).Select(l => l.EventLogID), logs.Select(l => l.EventLogID));
            // A filter for the day before is expected to return no entries.
            Assert.Empty(fixture.Call<List<EventLogContract>>("Service.EventLogs", new EventLogFilterContract { Date = DateTime.UtcNow.AddDays(-1) }, admin));
        }

        [Fact]
        public void LoginOpensASessionAndLogoutEndsIt()
        {
            Guid session = fixture.Login("admin", "");
            Assert.Equal("Služba informačního systému Skeleton®", fixture.Call<string>("Skeleton", null, session));

            // The session is both the argument and the header, so it ends itself. After that, a
            // request with it fails, and a second logout of it sent under the admin session
            // reports no success.
            SkeletonResult logout = fixture.Call<SkeletonResult>("Service.Logout", session, session);
            Assert.True(logout.Success);
            Assert.True(fixture.Send("Skeleton", null, session).IsError);
            Assert.False(fixture.Call<SkeletonResult>("Service.Logout", session, admin).Success);
        }

        [Fact]
        public void UsersListTheAccounts()
        {
            // The list is requested with the empty session Guid, and it is expected to include the
            // anonymous account, whose id is also the empty Guid.
            var users = fixture.Call<List<UserAccount>>("Service.Users", null, Guid.Empty);
            Assert.Contains(users, u => u.UserID == Guid.Empty && u.UserName == "Anonymous");
            Assert.Contains(users, u => u.UserName == "admin" && u.Salutation == "správce");
        }

        [Fact]
        public void InsertAddsAnAccountWithTheEmptyPassword()
        {
            UserAccount account = Insert("novak");

            Assert.Contains(fixture.Call<List<UserAccount>>("Service.Users", null, admin), u => u.UserID == account.UserID && u.LastName == "Novák");
            fixture.Login(account.UserName, "");
            // The read-back goes through a separately initialized manager, so it shows what
            // loading yields, not only what the running service holds.
            Assert.Equal(account.UserName, new UserManagerReloaded().GetUser(account.UserID).UserName);
        }

        [Fact]
        public void UpdateChangesNamesAndTitles()
        {
            UserAccount account = Insert("novak");
            account.TitleBefore = "Ing.";
            account.Salutation = "pane inženýre";

            UpdateUserAccountResult result = fixture.Call<UpdateUserAccountResult>("Service.Users.Update", account, admin);

            Assert.True(result.Success);
            Assert.Equal("pane inženýre", fixture.Call<List<UserAccount>>("Service.Users", null, admin).Single(u => u.UserID == account.UserID).Salutation);
            Assert.Equal("Ing.", new UserManagerReloaded().GetUser(account.UserID).TitleBefore);
        }

        [Fact]
        public void DeleteRemovesAnAccount()
        {
            UserAccount account = Insert("novak");
            // The new user gets a permission before deletion, so the delete must succeed for an
            // account that has permissions.
            fixture.Call<SkeletonResult>("Service.Users.Permissions.Update", new UserPermissionsContract
            {
                UserName = account.UserName,
                Permissions = { new PermissionContract { PermissionID = Guid.NewGuid(), Allow = true } }
            }, admin);

            Assert.True(fixture.Call<SkeletonResult>("Service.Users.Delete", account.UserName, admin).Success);

            Assert.DoesNotContain(fixture.Call<List<UserAccount>>("Service.Users", null, admin), u => u.UserID == account.UserID);
            Assert.Null(new UserManagerReloaded().GetUser(account.UserID));
        }

        [Fact]
        public void PasswordUpdateAndResetChangeWhatLogsIn()
        {
            string name = Insert("novak").UserName;
            var requisites = new UpdatePasswordRequisites { UserName = name, OriginalPassword = "", NewPassword = "tajné" };

            Assert.True(fixture.Call<SkeletonResult>("Service.Users.Password.Update", requisites, admin).Success);
            fixture.Login(name, "tajné");
            // Call is used here instead of Login, because Login would assert success and this
            // attempt with the old empty password must fail.
            Assert.False(fixture.Call<LoginResult>("Service.Login", new LoginRequisites { UserName = name, Password = "" }, Guid.Empty).Success);
            Assert.True(new UserManagerReloaded().GetUser(name).Verify("tajné"));

            // A reset restores the empty password, so an empty login works again.
            Assert.True(fixture.Call<SkeletonResult>("Service.Users.Password.Reset", name, admin).Success);
            fixture.Login(name, "");
            Assert.True(new UserManagerReloaded().GetUser(name).Verify(""));
        }

        [Fact]
        public void PermissionsFollowTheNodeTreeAndUpdateStoresThem()
        {
            string name = Insert("novak").UserName;
            var permissions = fixture.Call<UserPermissionsContract>("Service.Users.Permissions", name, admin);

            // A new user's permission tree has a single root; the test expects specific successor
            // ids beneath it.
            PermissionContract root = permissions.Permissions.Single();
            Assert.Equal(new Guid("79E0309A-9537-4A9B-8523-3BFC6919F5A5"), root.PermissionID);
            PermissionContract users = root.Successors.Single(p => p.PermissionID == new Guid("ABC3CE50-930D-41AC-A7FF-F95D320B1D7E"));
            Assert.Contains(users.Successors, p => p.PermissionID == new Guid("9E262DCF-79DB-4DCC-84CE-B80D59C690C1"));
            // Denying a subtree and allowing the root before storing checks that both flags
            // survive the round trip, with one stored row per node of the linearized tree.
            users.Deny = true;
            root.Allow = true;

            Assert.True(fixture.Call<SkeletonResult>("Service.Users.Permissions.Update", permissions, admin).Success);

            List<Permission> stored = new UserManagerReloaded().GetUser(name).Permissions;
            Assert.Equal(permissions.ToLinearizedPermissionsList().Count, stored.Count);
            Assert.True(stored.Single(p => p.PermissionID == users.PermissionID).Deny);
            Assert.True(stored.Single(p => p.PermissionID == root.PermissionID).Allow);
            var again = fixture.Call<UserPermissionsContract>("Service.Users.Permissions", name, admin);
            Assert.True(again.Permissions.Single().Successors.Single(p => p.PermissionID == users.PermissionID).Deny);
        }

        [Fact]
        public void TestModuleNodesRun()
        {
            Assert.StartsWith("Vytvořena instance číslo", fixture.Call<string>("Module.Test.InstancedMethod", null, admin));
            // Sleep with 5 waits 5 ms, LoremIpsum with 7 gives seven words, and LoremIpsumData
            // with 3 gives three rows, each with a filled Memo1.
            Assert.Equal("Dokončeno 5ms spánku!", fixture.Call<string>("Module.Test.Sleep", 5, admin));
            Assert.Equal(7, fixture.Call<string>("Module.Test.LoremIpsum", 7, admin).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length);
            var data = fixture.Call<List<DataTestContract>>("Module.Test.LoremIpsumData", 3, admin);
            Assert.Equal(3, data.Count);
            Assert.All(data, d => Assert.False(string.IsNullOrEmpty(d.Memo1)));
            // Send is used instead of Call, because Call asserts that there is no error and this
            // node must return an error envelope.
            Assert.Equal("Způsobil jsi vyjímku na serveru!", fixture.Send("Module.Test.Exception", null, admin).Error.Message);
        }
    }

    /// <summary>
    /// The accounts as a new service instance loads them from the database.
    /// </summary>
    sealed class UserManagerReloaded
    {
        /// <summary>
        /// This manager is separate from the one inside the running service.
        /// </summary>
        readonly UserManager manager = new UserManager();

        public UserManagerReloaded()
        {
            // Initialize runs in the constructor, so GetUser can be called straight away.
            manager.Initialize();
        }

        public User GetUser(Guid userID)
        {
            return manager.GetUser(userID);
        }

        public User GetUser(string userName)
        {
            return manager.GetUser(userName);
        }
    }
}
