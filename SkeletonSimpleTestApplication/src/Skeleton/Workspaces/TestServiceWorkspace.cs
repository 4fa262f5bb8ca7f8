/*
 * View model for a service test screen. The user picks or types a service path, edits request text
 * and sends it through the workspace's client proxy; the reply comes back through a callback, is
 * pretty-printed into ReplyData and parsed into ReplyDocument. Three proxy events run
 * independently of the commands: outgoing and incoming messages are parsed into XML documents, and
 * traced replies are added to the tracing statistics. Each command is built lazily on first access
 * and then cached. Each property raises PropertyChanged only when the new value differs from the
 * stored one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Skeleton.Service;
using Skeleton.Service.Tracing;
using System.Xml;
using System.IO;

namespace Skeleton.Workspaces
{
    public sealed class TestServiceWorkspace : Workspace
    {
        private List<string> paths;
        private string path;
        private string requestData;
        private String replyData;
        private String selectedPattern;
        private XmlDocument replyDocument;
        private XmlDocument sentMessageDocument;
        private XmlDocument receivedMessageDocument;
        private TracingStatistics statistics;

        public TestServiceWorkspace()
        {
            // Starts on the same service path that GetPaths queries.
            this.Path = "Skeleton.Service.Environment.Paths";
            // The field is already null, so this returns early and raises no notification.
            this.RequestData = null;
            // These three subscriptions feed SentMessageDocument, ReceivedMessageDocument and
            // Statistics whenever the proxy sends, receives or replies.
            ClientProxy.SendingMessage += ClientProxy_SendingMessage;
            ClientProxy.ReceivingMessage += ClientProxy_ReceivingMessage;
            ClientProxy.Replying += ClientProxy_Replying;
        }

        private void ClientProxy_Replying(object sender, RequestingEventArgs e)
        {
            // Replies without a trace leave the statistics untouched.
            if(e.Envelope.Trace != null)
            {
                // A fresh object is built and assigned because the Statistics setter compares
                // references. Changing the existing instance in place would raise no
                // PropertyChanged.
                TracingStatistics stats = new TracingStatistics();
                stats.Statistics = this.Statistics.Statistics;
                stats.AddTrace(e.Envelope.Header.Path, e.Envelope.Trace);
                this.Statistics = stats;
            }
        }

        private void ClientProxy_ReceivingMessage(object sender, PostMessageEventArgs e)
        {
            XmlDocument xDoc = new XmlDocument();
            // Without a resolver, LoadXml does not fetch external DTDs or entities. Malformed
            // message text makes LoadXml throw inside this event handler.
            xDoc.XmlResolver = null;
            xDoc.LoadXml(e.Message.ToString());
            this.ReceivedMessageDocument = xDoc;
        }

        private void ClientProxy_SendingMessage(object sender, PostMessageEventArgs e)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.LoadXml(e.Message.ToString());
            this.SentMessageDocument = xDoc;
        }

        public RelayCommand GetPathsCommand
        {
            get
            {
                // Built on the first get and stored in getPathsCommand, so every binding receives
                // the same instance.
                return this.getPathsCommand ?? (this.getPathsCommand = new UICommand(param => this.GetPaths()) { Name = "Get paths" });
            }
        }

        public RelayCommand RequireCommand
        {
            get
            {
                return this.requireCommand ?? (this.requireCommand = new UICommand(param => this.Require()) { Name = "Send request" });
            }
        }          

        public RelayCommand InsertPatternCommand
        {
            get
            {
                return this.insertPatternCommand ?? (this.insertPatternCommand = new UICommand(param => this.InsertPattern()) { Name = "Insert" });
            }
        }

        public RelayCommand ClearRequestDataCommand
        {
            get
            {
                return this.clearRequestDataCommand ?? (this.clearRequestDataCommand = new UICommand(param => this.ClearRequestData()) { Name = "Clear" });
            }
        }

        private void ClearRequestData()
        {
            this.RequestData = null;
        }

        private void InsertPattern()
        {
            this.RequestData = this.SelectedPattern;
        }

        public TracingStatistics Statistics
        {
            get
            {
                // Created empty on first read, so the Replying handler can always read
                // Statistics.Statistics without a null check.
                return this.statistics ?? (this.statistics = new TracingStatistics());
            }
            set
            {
                // This is a reference comparison, so only a different object counts as a change.
                if (this.statistics == value) return;
                this.statistics = value;
                this.OnPropertyChanged("Statistics");
            }
        }

        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                if (this.path == value) return;
                this.path = value;
                this.OnPropertyChanged("Path");
            }
        }

        public List<string> Paths
        {
            get
            {
                return this.paths;
            }
            set
            {
                if (this.paths == value) return;
                this.paths = value;
                this.OnPropertyChanged("Paths");
            }
        }

        public Guid Session
        {
            get
            {
                // Read directly from the environment context, with no backing field and no change
                // notification.
                return SkeletonEnvironment.Context.Session;
            }
        }

        public string SelectedPattern
        {
            get
            {
                return this.selectedPattern;
            }
            set
            {
                if (this.selectedPattern == value) return;
                this.selectedPattern = value;
                OnPropertyChanged("SelectedPattern");
            }
        }

        public bool CompressData 
        {
            get
            {
                // Stored on the proxy rather than here, so the value applies to all later
                // requests.
                return this.ClientProxy.CompressData;
            }
            set
            {
                if (this.ClientProxy.CompressData == value) return;
                this.ClientProxy.CompressData = value;
                OnPropertyChanged("CompressData");
            }
        }

        public bool Trace
        {
            get
            {
                return this.ClientProxy.Trace;
            }
            set
            {
                if (this.ClientProxy.Trace == value) return;
                this.ClientProxy.Trace = value;
                OnPropertyChanged("Trace");
            }
        }



        public string RequestData
        {
            get
            {
                return this.requestData;
            }
            set
            {
                if (this.requestData == value) return;
                this.requestData = value;
                this.OnPropertyChanged("RequestData");
            }
        }

        public String ReplyData
        {
            get
            {
                return this.replyData;
            }
            set
            {
                if (this.replyData == value) return;
                this.replyData = value;
                this.OnPropertyChanged("ReplyData");
            }
        }

        public XmlDocument ReplyDocument
        {
            get
            {
                return this.replyDocument;
            }
            set
            {
                if (this.replyDocument == value) return;
                this.replyDocument = value;
                this.OnPropertyChanged("ReplyDocument");
            }
        }

        public XmlDocument SentMessageDocument
        {
            get
            {
                return this.sentMessageDocument;
            }
            set
            {
                if (this.sentMessageDocument == value) return;
                this.sentMessageDocument = value;
                this.OnPropertyChanged("SentMessageDocument");
            }
        }

        public XmlDocument ReceivedMessageDocument
        {
            get
            {
                return this.receivedMessageDocument;
            }
            set
            {
                if (this.receivedMessageDocument == value) return;
                this.receivedMessageDocument = value;
                this.OnPropertyChanged("ReceivedMessageDocument");
            }
        }

        private void GetPaths()
        {
            this.ClientProxy.Request<string[]>("Skeleton.Service.Environment.Paths", this.GetPathsRequestCallback);
        }
      
        private void Require()
        {
            // An empty text box becomes null, so no request data is sent. Whitespace is not
            // treated as empty: " " is sent unchanged.
            string data = this.RequestData == "" ? null : this.RequestData;
            this.ClientProxy.Request(this.Path, data, this.RequestCallback);
        }

        private void GetPathsRequestCallback(RequestCallbackArgument<string[]> e)
        {
            // On error the previous Paths list is kept and the error is not shown.
            if(!e.IsError)
            {
                this.Paths = new List<string>(e.Data);
            }
        }
        
        private void RequestCallback(RequestCallbackArgument e)
        {
            // An error is serialised to XML, so failures appear in the reply panes the same way a
            // normal reply does.
            string responseString = e.IsError ? e.Error.ToXml() : e.Data;
            // FormatXml parses the text first. If the reply is not well-formed XML, it throws
            // here, and both ReplyData and ReplyDocument keep their old values.
            this.ReplyData = this.FormatXml(responseString);
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            // The same text is parsed a second time so that ReplyDocument holds a separate,
            // unindented document.
            xDoc.LoadXml(responseString);
            this.ReplyDocument = xDoc;
        }

        /// <summary>
        /// Re-serialises the XML with each nested element on its own line. For example,
        /// "&lt;a&gt;&lt;b/&gt;&lt;/a&gt;" becomes three lines, with "&lt;b /&gt;" indented under
        /// "&lt;a&gt;".
        /// </summary>
        private string FormatXml(string xmlString)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.LoadXml(xmlString);
            StringBuilder sb = new StringBuilder();
            TextWriter tr = new StringWriter(sb);
            XmlTextWriter wr = new XmlTextWriter(tr);
            wr.Formatting = Formatting.Indented;
            xDoc.Save(wr);
            // Closing flushes the writer's buffered output into sb. Reading sb before this call
            // could return incomplete text.
            wr.Close();
            return sb.ToString();
        }
        /// <summary>
        /// These fields back the command properties above and stay null until each property is
        /// first read.
        /// </summary>
        private RelayCommand getPathsCommand;
        private RelayCommand clearRequestDataCommand;
        private RelayCommand requireCommand;
        private RelayCommand insertPatternCommand;
    }
}
