/*
 * Loads the system event log for one chosen date from the service and exposes it for binding.
 * OneInstance hands out a single shared instance, which is cleared on close. Initialization shows
 * a loading dialog and sends a request filtered by SelectedDate. The callback closes that dialog
 * and, unless the request failed, replaces EventLogs.
 */
using System;
using System.Collections.Generic;
using Skeleton.Service;
using Skeleton.Contracts;
using Skeleton.Dialogs;

namespace Skeleton.Workspaces
{
    public class EventLogsWorkspace : Workspace
    {
        private static EventLogsWorkspace oneInstance;
        private List<EventLogContract> eventLogs;
        /// <summary>
        /// Starts at DateTime.Today, which is today's date at midnight, so the first request asks
        /// for today's events.
        /// </summary>
        private DateTime selectedDate = DateTime.Today;


        /// <summary>
        /// Kept in a field so the callback closes the same dialog object that OnInitialize showed.
        /// </summary>
        private InfoDialog loadinInfo = StandardDialogs.LoadinInfo;

        public EventLogsWorkspace()
        {
            DisplayName = "Seznam událostí systému";
        }

        public static EventLogsWorkspace OneInstance
        {
            get
            {
                if (oneInstance == null)
                {
                    oneInstance = new EventLogsWorkspace();
                }
                return oneInstance;
            }
        }

        protected override void OnInitialize()
        {
            ShowDialog(loadinInfo);
            ClientProxy.Request<List<EventLogContract>>("Service.EventLogs", new EventLogFilterContract(){ Date=SelectedDate }, EventLogsRequestCallback);
        }

        protected override void OnClose()
        {
            // Clearing the static reference makes the next OneInstance read build a new workspace
            // instead of returning a closed one.
            oneInstance = null;
            base.OnClose();
        }

        private void EventLogsRequestCallback(RequestCallbackArgument<List<EventLogContract>> e)
        {
            CloseDialog(loadinInfo);

            if (e.IsError) return;

            EventLogs = e.Data;
        }

        public List<EventLogContract> EventLogs
        {
            get
            {
                if (eventLogs == null)
                {
                    eventLogs = new List<EventLogContract>();
                }
                return eventLogs;
            }
            set
            {
                eventLogs = value;
                OnPropertyChanged("EventLogs");
            }
        }

        public DateTime SelectedDate
        {
            get
            {
                return selectedDate;
            }
            set
            {
                // There is no equality check, so every assignment, even of the same date, notifies
                // and calls Refresh.
                selectedDate = value;
                OnPropertyChanged("SelectedDate");
                Refresh();
            }
        }
    }
}
