/*
 * Fetches the list of system nodes from the service and exposes it for binding. OneInstance hands
 * out a single shared instance. Initialization shows a loading dialog and sends a request with no
 * filter argument. The callback closes that dialog and replaces Nodes only when the request didn't
 * fail.
 */
namespace Skeleton.Workspaces {
    using System;
    using System.Collections.Generic;
    using Skeleton.Service;
    using Skeleton.Contracts;
    using Skeleton.Dialogs;
    
    
    public class NodesWorkspace : Workspace {
        
        private static NodesWorkspace oneInstance;
        
        private System.Collections.Generic.List<NodeContract> nodes;
        
        private InfoDialog loadinInfo = StandardDialogs.LoadinInfo;

        public NodesWorkspace() {
            this.DisplayName = "Seznam uzlů systému";
        }

        public static NodesWorkspace OneInstance {
            get {
                // Created on first read; OnClose resets the static field so a closed workspace
                // isn't handed out again.
                if ((oneInstance == null)) {
                    oneInstance = new NodesWorkspace();
                }
                return oneInstance;
            }
        }

        protected override void OnInitialize() {
            this.ShowDialog(this.loadinInfo);
            this.ClientProxy.Request<List<NodeContract>>("Service.Environment.Nodes", this.NodesRequestCallback);
        }

        protected override void OnClose() {
            oneInstance = null;
            base.OnClose();
        }

        private void NodesRequestCallback(RequestCallbackArgument<System.Collections.Generic.List<NodeContract>> e) {
            this.CloseDialog(this.loadinInfo);
            if (e.IsError) {
                return;
            }
            this.Nodes = e.Data;
        }

        public System.Collections.Generic.List<NodeContract> Nodes {
            get {
                // Reads that happen before the response arrives, or after null is assigned, get a
                // new empty list instead of null.
                if ((nodes == null)) {
                    nodes = new List<NodeContract>();
                }
                return nodes;
            }
            set {
                nodes = value;
                this.OnPropertyChanged("Nodes");
            }
        }
    }
}
