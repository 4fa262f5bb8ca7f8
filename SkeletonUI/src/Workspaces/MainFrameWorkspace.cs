/*
 * Holds the main window's state: the open workspaces, the selected one, and the ribbon tabs built
 * from module assemblies. On initialization it loads the modules, adds this assembly to them,
 * subscribes to SkeletonEnvironment's AddingWorkspace and CreatingUserEnvironment events and asks
 * for the shared login workspace. Each added workspace is initialized once and selected, and its
 * Closed event removes it again. When the user environment is created, assembly-level tab and
 * group attributes and method-level button attributes become ribbon view models. Logout closes
 * every workspace, clears the ribbon and the context, and opens a fresh login workspace.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Skeleton.Interfaces;
using Skeleton.Ribbons;

namespace Skeleton.Workspaces
{
    public sealed class MainFrameWorkspace : WorkspaceBase
    {
        ModuleManager moduleManager;
        ObservableCollection<RibbonTabViewModel> ribbonTabs;
        ObservableCollection<Workspace> workspaces;

        Workspace selectedWorkspace;

        RelayCommand selectWorkspaceCommand;
        RelayCommand logoutCommand;

        public MainFrameWorkspace() :
            base()
        {
            this.moduleManager = new ModuleManager();
        }

        protected override void OnInitialize()
        {
            moduleManager.Initialize();
            // The executing UI assembly is scanned like any other module, so ribbon attributes
            // declared here also appear.
            moduleManager.Modules.Add(System.Reflection.Assembly.GetExecutingAssembly());

            // Both handlers are attached before the login workspace is requested, so the frame is
            // already listening when that request goes through SkeletonEnvironment.
            SkeletonEnvironment.AddingWorkspace += new EventHandler<WorkspaceEventArgs>(SkeletonEnvironment_AddingWorkspace);
            SkeletonEnvironment.CreatingUserEnvironment += new EventHandler(SkeletonEnvironment_CreatingUserEnvironment);
            SkeletonEnvironment.AddWorkspace(UserLoginWorkspace.OneInstance);
        }

        #region Properties

        public ObservableCollection<RibbonTabViewModel> RibbonTabs
        {
            get
            {
                if (ribbonTabs == null)
                {
                    ribbonTabs = new ObservableCollection<RibbonTabViewModel>();
                }
                return ribbonTabs;
            }
        }

        public ObservableCollection<Workspace> Workspaces
        {
            get
            {
                if (workspaces == null)
                {
                    workspaces = new ObservableCollection<Workspace>();
                    // The handler is attached once, when the collection is first created, so every
                    // workspace added later gets its Closed subscription.
                    workspaces.CollectionChanged += OnWorkspacesChanged;
                }
                return workspaces;
            }
        }

        public Workspace SelectedWorkspace
        {
            get { return selectedWorkspace; }
            set
            {
                if (selectedWorkspace == value)
                    return;
                selectedWorkspace = value;
                OnPropertyChanged("SelectedWorkspace");
            }
        }

        public void AddWorkspace(Workspace workspace)
        {
            // A workspace already in the list is neither added nor initialized again, only
            // selected. For example, a second request for the same login instance just brings it
            // to the front.
            if(!this.Workspaces.Any(w =>w == workspace)){
                this.Workspaces.Add(workspace);
                workspace.Initialize();
            }
            this.SelectedWorkspace = workspace;
        }

        public RelayCommand SelectWorkspaceCommand
        {
            get
            {
                if (this.selectWorkspaceCommand == null)
                    this.selectWorkspaceCommand = new UICommand(param =>
                    {
                        this.SelectedWorkspace = (Workspace)param;
                    });
                return this.selectWorkspaceCommand;
            }
        }

        public RelayCommand LogoutCommand
        {
            get
            {
                if (this.logoutCommand == null)
                    this.logoutCommand = new UICommand(param => Logout()) { 
                        Name = "Odhlásit"
                    };
                return this.logoutCommand;
            }
        }

        public RibbonTabViewModel GetRibbonTab(Guid tabId)
        {
            return RibbonTabs.FirstOrDefault(t => t.Id == tabId);
        }

        public RibbonGroupViewModel GetRibbonGroup(Guid groupId)
        {
            return RibbonTabs.SelectMany(t => t.Groups).FirstOrDefault(g => g.Id == groupId);
        }

        #endregion Properties

        #region Events

        void OnWorkspacesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Subscribing on add and unsubscribing on remove keeps each workspace hooked only
            // while it is in the collection.
            if (e.NewItems != null && e.NewItems.Count != 0)
                foreach (Workspace workspace in e.NewItems)
                    workspace.Closed += OnWorkspaceClosed;

            if (e.OldItems != null && e.OldItems.Count != 0)
                foreach (Workspace workspace in e.OldItems)
                    workspace.Closed -= OnWorkspaceClosed;
        }

        void OnWorkspaceClosed(object sender, EventArgs e)
        {
            this.Workspaces.Remove(sender as Workspace);
            // Selection is cleared only when the selected workspace closed.
            if (this.SelectedWorkspace == sender)
                this.SelectedWorkspace = null;
        }

        void SkeletonEnvironment_CreatingUserEnvironment(object sender, EventArgs e)
        {
            this.CreateUserEnvironment();
        }

        #endregion Events

        #region Command

        void SkeletonEnvironment_AddingWorkspace(object sender, WorkspaceEventArgs e)
        {
            AddWorkspace(e.Workspace);
        }

        void CreateUserEnvironment()
        {
            foreach (Assembly m in moduleManager.Modules)
            {
                foreach (RibbonTabAttribute ribbonTab in m.GetCustomAttributes(typeof(RibbonTabAttribute), true))
                {
                    this.RibbonTabs.Add(new RibbonTabViewModel()
                    {
                        Id = ribbonTab.Id,
                        Header = ribbonTab.Header
                    });
                }

                foreach (RibbonGroupAttribute ribbonGroup in m.GetCustomAttributes(typeof(RibbonGroupAttribute), true))
                {
                    // A group is kept only if its tab was already added, by this module or one
                    // earlier in the list; a group whose tab id matches nothing is skipped.
                    var tab = GetRibbonTab(ribbonGroup.TabId);
                    if (tab != null)
                    {
                        tab.Groups.Add(new RibbonGroupViewModel()
                        {
                            Id = ribbonGroup.Id,
                            Label = ribbonGroup.Header
                        });
                    }
                }

                foreach (Type t in m.GetTypes())
                {
                    // GetMethods returns public methods, inherited ones included. Each method
                    // carrying RibbonButtonAttribute becomes a button in the group whose id
                    // matches GroupId.
                    foreach (MethodInfo method in t.GetMethods())
                    {
                        RibbonButtonAttribute ribbonButton = (RibbonButtonAttribute)Attribute.GetCustomAttribute(method, typeof(RibbonButtonAttribute));
                        if (ribbonButton != null)
                        {
                            RibbonGroupViewModel ribbonGroup = GetRibbonGroup(ribbonButton.GroupId);
                            if (ribbonGroup != null)
                            {
                                // The method must be static, parameterless and return void for
                                // CreateDelegate to bind it to CommandExecuteMethod, and
                                // LargeImage must be an absolute URI string. Either failure throws
                                // and ends the whole ribbon build.
                                ribbonGroup.Buttons.Add(new RibbonButtonViewModel()
                                {
                                    Id = ribbonButton.Id,
                                    Label = ribbonButton.Label,
                                    LargeImage = new Uri(ribbonButton.LargeImage),
                                    Command = new DelegateCommand((CommandExecuteMethod)Delegate.CreateDelegate(typeof(CommandExecuteMethod), method))
                                });
                            }
                        }
                    }
                }
            }
        }

        void Logout()
        {
            // The loop takes index 0 on each pass and ends only when the Closed handler has
            // removed every workspace from the list.
            while (this.Workspaces.Count > 0)
            {
                this.Workspaces[0].Close();
            }
            // Clearing the tabs lets the next CreateUserEnvironment, after another login, rebuild
            // the ribbon without duplicates.
            this.RibbonTabs.Clear();
            SkeletonEnvironment.Context = null;
            // Created directly rather than through OneInstance, so this path leaves the static
            // shared instance unset.
            SkeletonEnvironment.AddWorkspace(new UserLoginWorkspace());
        }

        #endregion Command
    }
}
