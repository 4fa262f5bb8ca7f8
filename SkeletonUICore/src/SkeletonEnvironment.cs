/*
 * Client-wide static state and hooks: the current login context, plus two events through which
 * other code is asked to add a workspace or to build the user environment. AddWorkspace and
 * CreateUserEnvironment only raise their events, with a null sender, so nothing happens unless a
 * handler has subscribed.
 */
using System;
using Skeleton.Contracts;
using Skeleton.Workspaces;

namespace Skeleton {
    /// <summary>
    /// Prostředí klienta: kontext přihlášení a přidávání pracovních ploch
    /// </summary>
    public static class SkeletonEnvironment {
        private static SkeletonContext context;
        /// <summary>
        /// Kontext; před přihlášením anonymní uživatel s nulovým sezením
        /// </summary>
        public static SkeletonContext Context {
            // A context is created on the first read while unset, so setting null resets it: the
            // next read yields the anonymous user with an empty session Guid.
            get { return context ?? (context = new SkeletonContext(UserAccount.Anonymous, Guid.Empty)); }
            set { context = value; }
        }
        public static void AddWorkspace(Workspace workspace) {
            // The handler is copied to a local so that an unsubscribe between the check and the
            // call cannot leave it null.
            EventHandler<WorkspaceEventArgs> handler = AddingWorkspace;
            if (handler != null) {
                handler(null, new WorkspaceEventArgs(workspace));
            }
        }
        public static void CreateUserEnvironment() {
            EventHandler handler = CreatingUserEnvironment;
            if (handler != null) {
                handler(null, EventArgs.Empty);
            }
        }
        public static event EventHandler<WorkspaceEventArgs> AddingWorkspace;
        public static event EventHandler CreatingUserEnvironment;
    }

    /// <summary>
    /// Kontext přihlášeného uživatele
    /// </summary>
    public sealed class SkeletonContext {
        public SkeletonContext(UserAccount user, Guid session) {
            User = user;
            Session = session;
        }
        public UserAccount User { get; private set; }
        public Guid Session { get; private set; }
    }

    /// <summary>
    /// Argument
    /// </summary>
    public sealed class WorkspaceEventArgs : EventArgs {
        public WorkspaceEventArgs(Workspace workspace) {
            Workspace = workspace;
        }
        public Workspace Workspace { get; private set; }
    }
}
