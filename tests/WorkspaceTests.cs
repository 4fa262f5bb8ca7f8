/*
 * Drives the client workspaces through their commands against the live service: main frame, login,
 * accounts, passwords, permissions, event log, nodes and ribbon buttons. The tests wait for
 * results that arrive asynchronously. The static SkeletonEnvironment is state shared by all tests,
 * so the constructor clears its AddingWorkspace and CreatingUserEnvironment handlers by reflection
 * and resets Context, keeping earlier tests' handlers and sessions out. Helpers log in as admin,
 * open a workspace and wait until it has loaded, record every dialog as it is shown, and insert
 * and select a fresh account. Outcomes are read from the queue of shown dialogs because service
 * callbacks may arrive on other threads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Skeleton.Contracts;
using Skeleton.Dialogs;
using Skeleton.Interfaces;
using Skeleton.Workspaces;
using Xunit;

namespace Skeleton.Tests
{
    /// <summary>
    /// The client UI's workspaces driven as their views drive them, against the service on loopback.
    /// </summary>
    [Collection("Service")]
    public class WorkspaceTests
    {
        readonly ServiceFixture fixture;
        /// <summary>
        /// Workspaces raised through SkeletonEnvironment.AddingWorkspace, collected by handlers the
        /// tests attach.
        /// </summary>
        readonly List<Workspace> added = new List<Workspace>();

        public WorkspaceTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
            // Nulls the static backing fields of both events, dropping every handler earlier tests
            // attached. Without this, a finished test's handler would keep adding to its own list
            // or counter whenever a later test raises the event.
            foreach (string name in new[] { "AddingWorkspace", "CreatingUserEnvironment" })
            {
                typeof(SkeletonEnvironment).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
            SkeletonEnvironment.Context = null;
        }

        static void Wait(Func<bool> condition)
        {
            ClientCoreTests.Wait(condition);
        }

        void LogInAsAdmin()
        {
            // Builds the client context straight from a fresh server session, skipping the login
            // workspace.
            SkeletonEnvironment.Context = new SkeletonContext(new UserAccount { UserName = "admin", Salutation = "správce" }, fixture.Login("admin", ""));
        }

        static T Opened<T>(T workspace, Func<T, bool> loaded) where T : Workspace
        {
            // Initialize starts the load, and the helper blocks until the given condition holds,
            // so the caller sees loaded data.
            workspace.Initialize();
            Wait(() => loaded(workspace));
            return workspace;
        }

        /// <summary>
        /// Every dialog shown over the workspace; the service's callbacks come on other threads under Mono, and a
        /// callback that ends by showing a dialog is over once it stands here.
        /// </summary>
        static ConcurrentQueue<Workspace> Shown(Workspace workspace)
        {
            var shown = new ConcurrentQueue<Workspace>();
            // Only added dialogs are queued. NewItems is null when items are removed or the
            // collection is reset, hence the empty array.
            workspace.Dialogs.CollectionChanged += (s, e) =>
            {
                foreach (Workspace dialog in e.NewItems ?? new Workspace[0])
                    shown.Enqueue(dialog);
            };
            return shown;
        }

        static void WaitForInfo(ConcurrentQueue<Workspace> shown, string message)
        {
            // Matches an InfoDialog with exactly this message that has been shown at any time,
            // even if it has since closed.
            Wait(() => shown.OfType<InfoDialog>().Any(d => d.Message == message));
        }

        UserAccountsWorkspace AccountsWithANewOneSelected(out UserAccount account)
        {
            LogInAsAdmin();
            // A new, uniquely named account is inserted through the service, then found in the
            // list by UserID and selected.
            var inserted = new UserAccount { UserName = "ucet." + Guid.NewGuid().ToString("N").Substring(0, 8) };
            fixture.Call<UpdateUserAccountResult>("Service.Users.Insert", inserted, SkeletonEnvironment.Context.Session);
            var accounts = Opened(new UserAccountsWorkspace(), w => w.UserAccounts.Any(u => u.UserID == inserted.UserID));
            accounts.SelectedUserAccount = account = accounts.UserAccounts.Single(u => u.UserID == inserted.UserID);
            return accounts;
        }

        static void Run(GroupCommand group, string name)
        {
            // Commands are looked up by display name, so renaming a command breaks these tests.
            group.Commands.Single(c => c.Name == name).Execute(null);
        }

        [Fact]
        public void FrameOpensTheLoginWithTheAccountsOfTheAnonymousSession()
        {
            // A new frame opens the login as its only and selected workspace, centered, and its
            // account list, loaded without a user logged in, includes admin.
            var frame = new MainFrameWorkspace();
            frame.Initialize();

            var login = (UserLoginWorkspace)frame.SelectedWorkspace;
            Assert.Same(login, frame.Workspaces.Single());
            Wait(() => login.UserAccounts.Any(u => u.UserName == "admin"));
            Assert.Equal(WorkspaceAround.Center, login.Around);
        }

        [Fact]
        public void LoginShowsTheRefusalAndOnSuccessOpensTheWelcomePage()
        {
            int environments = 0;
            // Counts created user environments: the wrong password must create none, and the right
            // one exactly one, together with one added workspace.
            SkeletonEnvironment.AddingWorkspace += (s, e) => added.Add(e.Workspace);
            SkeletonEnvironment.CreatingUserEnvironment += (s, e) => environments++;
            var login = Opened(new UserLoginWorkspace(), w => w.UserAccounts.Count > 0);

            login.SelectAccountCommand.Execute(login.UserAccounts.Single(u => u.UserName == "admin"));
            Assert.True(login.IsSelectedUserAccount);
            login.LoginCommand.Execute("špatné");
            Wait(() => login.FailureMessage == "Neplatné heslo!");
            Assert.Equal(0, environments);

            login.LoginCommand.Execute("");
            Wait(() => added.Count == 1);
            Assert.Equal(1, environments);
            Assert.Equal("admin", SkeletonEnvironment.Context.User.UserName);
            Assert.NotEqual(Guid.Empty, SkeletonEnvironment.Context.Session);
            // The added workspace's WelcomeMessage is read by reflection, and it greets with the
            // admin account's salutation.
            Assert.Equal("Vítej správce", added[0].GetType().GetProperty("WelcomeMessage").GetValue(added[0]));

            // Back clears the selected account.
            login.BackCommand.Execute(null);
            Assert.False(login.IsSelectedUserAccount);
        }

        /// <summary>
        /// Under Mono the frame cannot build the ribbon itself (the UI assemblies' views derive from WPF types, so their
        /// GetTypes fails): this follows the same attributes from the assembly's tab and group to each button's workspace.
        /// </summary>
        [Theory]
        [InlineData(typeof(RibbonInterface), new[] { typeof(UserAccountsWorkspace), typeof(EventLogsWorkspace), typeof(NodesWorkspace) })]
        [InlineData(typeof(TestServiceInterface), new[] { typeof(TestServiceWorkspace) })]
        public void RibbonButtonsJoinTheDeclaredGroupAndOpenTheirWorkspaces(Type ribbonInterface, Type[] workspaces)
        {
            // Each UI assembly must declare exactly one tab and one group, and the group must name
            // that tab.
            var tab = (RibbonTabAttribute)ribbonInterface.Assembly.GetCustomAttributes(typeof(RibbonTabAttribute), true).Single();
            var group = (RibbonGroupAttribute)ribbonInterface.Assembly.GetCustomAttributes(typeof(RibbonGroupAttribute), true).Single();
            Assert.Equal(tab.Id, group.TabId);
            // The pack scheme of the buttons' images, which WPF registers when it loads.
            Assert.Equal("pack", System.IO.Packaging.PackUriHelper.UriSchemePack);
            SkeletonEnvironment.AddingWorkspace += (s, e) => added.Add(e.Workspace);

            // Each public static method is one button. It must belong to the declared group, have
            // an absolute image URI, and add its workspace when run as a command. The added types
            // are compared in order against the expected ones.
            foreach (MethodInfo method in ribbonInterface.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                var button = (RibbonButtonAttribute)Attribute.GetCustomAttribute(method, typeof(RibbonButtonAttribute));
                Assert.Equal(group.Id, button.GroupId);
                Assert.True(new Uri(button.LargeImage).IsAbsoluteUri);
                // Binding the method as a CommandExecuteMethod delegate requires its signature to
                // match.
                new DelegateCommand((CommandExecuteMethod)Delegate.CreateDelegate(typeof(CommandExecuteMethod), method)).Execute(null);
            }

            Assert.Equal(workspaces, added.Select(w => w.GetType()));
        }

        [Fact]
        public void AccountsAreAddedEditedAndDeleted()
        {
            LogInAsAdmin();
            var accounts = Opened(new UserAccountsWorkspace(), w => w.UserAccounts.Any(u => u.UserName == "admin"));
            var shown = Shown(accounts);

            // Add opens the edit dialog as the only dialog. Saving adds the account, selects it,
            // closes the dialog and shows an info dialog.
            Run(accounts.UserAccountCommands, "Přidat uživatelský účet");
            var edit = (UserAccountEditWorkspace)accounts.Dialogs.Single();
            string name = "ucet." + Guid.NewGuid().ToString("N").Substring(0, 8);
            edit.UserAccount.UserName = name;
            edit.SaveCommand.Execute(null);
            WaitForInfo(shown, "Uživatel " + name + " byl přidán");
            Assert.Equal(name, accounts.SelectedUserAccount.UserName);
            Assert.DoesNotContain(edit, accounts.Dialogs);

            // Edit opens a new edit dialog on the selected account, and saving updates the entry
            // in the list.
            Run(accounts.UserAccountCommands, "Editovat uživatelský účet");
            var change = accounts.Dialogs.OfType<UserAccountEditWorkspace>().Single();
            change.UserAccount.LastName = "Dvořák";
            change.SaveCommand.Execute(null);
            WaitForInfo(shown, "Uživatel " + name + " byl aktualizován");
            Assert.Equal("Dvořák", accounts.UserAccounts.Single(u => u.UserName == name).LastName);

            // Delete removes the selected account from both the list and the service's users.
            Run(accounts.UserAccountCommands, "Odstranit uživatelský účet");
            WaitForInfo(shown, "Uživatelský účet byl smazán");
            Assert.DoesNotContain(accounts.UserAccounts, u => u.UserName == name);
            Assert.Null(fixture.Service.UserManager.GetUser(name));
        }

        [Fact]
        public void PasswordIsResetAndChanged()
        {
            UserAccount account;
            var accounts = AccountsWithANewOneSelected(out account);
            var shown = Shown(accounts);

            // The new account's password is empty. A wrong original keeps the dialog open with a
            // failure message, while the empty original closes it, after which the new password
            // works for login.
            Run(accounts.PasswordCommands, "Změnit heslo");
            var password = accounts.Dialogs.OfType<PasswordUpdateWorkspace>().Single();
            password.UpdateCommand.Execute(new[] { "špatné", "nové" });
            Wait(() => password.FailureMessage == "Neplatné původní heslo!");
            password.UpdateCommand.Execute(new[] { "", "nové" });
            Wait(() => !accounts.Dialogs.Contains(password));
            fixture.Login(account.UserName, "nové");

            // Deleting the password lets the account log in with an empty one again.
            Run(accounts.PasswordCommands, "Smazat heslo");
            WaitForInfo(shown, "Heslo bylo smazáno");
            fixture.Login(account.UserName, "");
        }

        [Fact]
        public void PermissionsAreLoadedChangedAndSaved()
        {
            UserAccount account;
            var accounts = AccountsWithANewOneSelected(out account);

            Run(accounts.UserAccountCommands, "Změnit oprávnění uživatele");
            var permissions = accounts.Dialogs.OfType<UserPermissionsWorkspace>().Single();
            // A new account starts with one root entry that has a permit. After the deny, no
            // successor may show a permit of its own.
            Wait(() => permissions.UserPermissions.Permissions.Count == 1 && permissions.UserPermissions.Permissions[0].HasPermit);
            PermissionContract root = permissions.UserPermissions.Permissions[0];
            root.Deny = true;
            Assert.All(root.Successors, p => Assert.False(p.HasPermit));
            permissions.SaveCommand.Execute(null);
            Wait(() => !accounts.Dialogs.Contains(permissions));

            // The save is checked twice: on the server's user and in a newly loaded permissions
            // workspace for the same account.
            Assert.True(fixture.Service.UserManager.GetUser(account.UserName).Permissions.Single(p => p.PermissionID == root.PermissionID).Deny);
            var reloaded = Opened(new UserPermissionsWorkspace(accounts.SelectedUserAccount), w => w.UserPermissions.Permissions.Count == 1);
            Assert.True(reloaded.UserPermissions.Permissions[0].Deny);
        }

        [Fact]
        public void EventLogFollowsTheSelectedDate()
        {
            LogInAsAdmin();
            // Today's log holds admin's login entry, and switching to yesterday must reload an
            // empty list.
            var logs = Opened(new EventLogsWorkspace(), w => w.EventLogs.Any(l => l.Message == "Přihlášení uživatele 'admin'"));

            logs.SelectedDate = DateTime.Today.AddDays(-1);
            Wait(() => logs.EventLogs.Count == 0);
        }

        [Fact]
        public void NodeListShowsTheNodesWithDescriptions()
        {
            LogInAsAdmin();
            var nodes = Opened(new NodesWorkspace(), w => w.Nodes.Count > 0);
            // Descriptions come from the service, and Echo's must match word for word.
            Assert.Equal("Vrátí předaný textový parametr jako ozvěnu.", nodes.Nodes.Single(n => n.Path == "Skeleton.Echo").Description);
        }

        [Fact]
        public void LogoutClosesTheWorkspacesAndOpensANewLogin()
        {
            var frame = new MainFrameWorkspace();
            frame.Initialize();
            LogInAsAdmin();
            // AddWorkspace puts the nodes workspace into the frame beside the login.
            SkeletonEnvironment.AddWorkspace(new NodesWorkspace());
            Assert.Equal(2, frame.Workspaces.Count);

            frame.LogoutCommand.Execute(null);

            // Logout leaves a single, selected login workspace that is new rather than
            // OneInstance. The frame has no ribbon tabs, and the context is back to the Anonymous
            // user.
            var login = Assert.IsType<UserLoginWorkspace>(frame.Workspaces.Single());
            Assert.Same(login, frame.SelectedWorkspace);
            Assert.NotSame(UserLoginWorkspace.OneInstance, login);
            Assert.Empty(frame.RibbonTabs);
            Assert.Equal("Anonymous", SkeletonEnvironment.Context.User.UserName);
        }
    }
}
