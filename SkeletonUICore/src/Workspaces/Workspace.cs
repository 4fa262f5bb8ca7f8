/*
 * Base class for workspaces. Each one holds a display name, a lazily created service client and a
 * collection of dialog workspaces shown on top of it. The client's Error event shows an
 * ErrorDialog over the workspace. ShowDialog subscribes to a dialog's Closed event, so a dialog
 * that calls Close removes itself from its owner's collection. Refresh re-runs OnInitialize from
 * WorkspaceBase.
 */
using System;
using System.Collections.ObjectModel;
using Skeleton.Dialogs;
using Skeleton.Service;

namespace Skeleton.Workspaces {
    /// <summary>
    /// Pracovní plocha s vlastním klientem služby a dialogy zobrazenými nad ní
    /// </summary>
    public abstract class Workspace : WorkspaceBase {
        private string displayName;
        private WorkspaceAround around;
        private SkeletonClientProxy clientProxy;
        private ObservableCollection<Workspace> dialogs = new ObservableCollection<Workspace>();
        private RelayCommand closeCommand;
        private RelayCommand refreshCommand;

        public string DisplayName {
            get { return displayName; }
            set {
                if (displayName == value) return;
                displayName = value;
                OnPropertyChanged("DisplayName");
            }
        }

        public WorkspaceAround Around {
            get { return around; }
            set {
                if (around == value) return;
                around = value;
                OnPropertyChanged("Around");
            }
        }

        /// <summary>
        /// Klient služby; chybovou odpověď zobrazí chybovým dialogem
        /// </summary>
        public SkeletonClientProxy ClientProxy {
            get {
                if (clientProxy == null) {
                    clientProxy = new SkeletonClientProxy();
                    // The handler is attached only when the proxy is first created, so repeated
                    // reads of this property do not add more handlers.
                    clientProxy.Error += (sender, e) => ShowDialog(new ErrorDialog(e.Envelope.Error));
                }
                return clientProxy;
            }
        }

        /// <summary>
        /// Dialogy zobrazené nad plochou
        /// </summary>
        public ObservableCollection<Workspace> Dialogs {
            get { return dialogs; }
        }

        public void ShowDialog(Workspace dialog) {
            // Showing a dialog that is already present is ignored, which also stops its Closed
            // handler from being attached twice.
            if (Dialogs.Contains(dialog)) return;
            dialog.Closed += Dialog_Closed;
            Dialogs.Add(dialog);
            // Initialize runs only after the dialog is already in the collection.
            dialog.Initialize();
        }

        public void CloseDialog(Workspace dialog) {
            // Detaching the handler lets the same dialog instance be shown again later without
            // stacking handlers; removing a dialog that is not shown has no effect.
            dialog.Closed -= Dialog_Closed;
            Dialogs.Remove(dialog);
        }

        private void Dialog_Closed(object sender, EventArgs e) {
            CloseDialog((Workspace)sender);
        }

        public RelayCommand CloseCommand {
            get { return closeCommand ?? (closeCommand = new UICommand(param => Close()) { Name = "Zavřít" }); }
        }

        public RelayCommand RefreshCommand {
            get { return refreshCommand ?? (refreshCommand = new UICommand(param => Refresh()) { Name = "Obnovit" }); }
        }

        /// <summary>
        /// Znovu načte plochu
        /// </summary>
        public void Refresh() {
            OnInitialize();
        }

        public void Close() {
            OnClose();
        }

        protected virtual void OnClose() {
            // Copying the event to a local keeps a handler that unsubscribes between the null
            // check and the call from causing a null invocation.
            EventHandler closed = Closed;
            if (closed != null) {
                closed(this, EventArgs.Empty);
            }
        }

        public event EventHandler Closed;
    }
}
