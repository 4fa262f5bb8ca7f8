#pragma warning disable 1591

namespace Skeleton.Service.Data
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SkeletonModel", Name="EventLog")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class EventLog : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new EventLog object.
        /// </summary>
        /// <param name="eventLogID">Initial value of the EventLogID property.</param>
        /// <param name="timeStamp">Initial value of the TimeStamp property.</param>
        /// <param name="message">Initial value of the Message property.</param>
        /// <param name="severity">Initial value of the Severity property.</param>
        public static EventLog CreateEventLog(global::System.Guid eventLogID, global::System.DateTime timeStamp, global::System.String message, global::System.Byte severity)
        {
            // The object is built with the parameterless constructor and then filled through the
            // public setters rather than the fields. Each assignment therefore gets the same
            // validation and change notifications as a later edit; for example, a null message
            // makes the Message setter throw before any object is returned.
            EventLog eventLog = new EventLog();
            eventLog.EventLogID = eventLogID;
            eventLog.TimeStamp = timeStamp;
            eventLog.Message = message;
            eventLog.Severity = severity;
            return eventLog;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid EventLogID
        {
            get
            {
                return _EventLogID;
            }
            set
            {
                // Unlike the other setters, the key reports a change only when the Guid actually
                // differs, so assigning the current value again sends no notification. This
                // matters because Entity Framework rejects a reported change to a key member of an
                // entity it is already tracking.
                if (_EventLogID != value)
                {
                    ReportPropertyChanging("EventLogID");
                    _EventLogID = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EventLogID");
                }
            }
        }
        /// <summary>
        /// Holds Guid.Empty until it is set; as the entity key, it is what identifies this row to
        /// the context.
        /// </summary>
        private global::System.Guid _EventLogID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime TimeStamp
        {
            get
            {
                return _TimeStamp;
            }
            set
            {
                // Non-key setters report on every assignment, even when the new value equals the
                // old one, so change tracking is notified even for a write that changes nothing.
                ReportPropertyChanging("TimeStamp");
                _TimeStamp = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TimeStamp");
            }
        }
        private global::System.DateTime _TimeStamp;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> Code
        {
            get
            {
                return _Code;
            }
            set
            {
                ReportPropertyChanging("Code");
                // Code is Nullable<int>, matching IsNullable=true in the attribute, so null passes
                // through and is stored as a valid value.
                _Code = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Code");
            }
        }
        private global::System.Nullable<global::System.Int32> _Code;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Source
        {
            get
            {
                return _Source;
            }
            set
            {
                ReportPropertyChanging("Source");
                // The second argument, true, lets Source be null; compare Message below, where
                // false makes a null assignment throw instead.
                _Source = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Source");
            }
        }
        private global::System.String _Source;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Message
        {
            get
            {
                return _Message;
            }
            set
            {
                ReportPropertyChanging("Message");
                // Passing false makes SetValidValue reject null, so Message must always hold a
                // string. This also makes CreateEventLog fail when it is given a null message.
                _Message = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Message");
            }
        }
        private global::System.String _Message;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String User
        {
            get
            {
                return _User;
            }
            set
            {
                ReportPropertyChanging("User");
                _User = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("User");
            }
        }
        private global::System.String _User;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Host
        {
            get
            {
                return _Host;
            }
            set
            {
                ReportPropertyChanging("Host");
                // Host, like User and Source, accepts null because the flag passed here is true.
                _Host = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Host");
            }
        }
        private global::System.String _Host;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Byte Severity
        {
            get
            {
                return _Severity;
            }
            set
            {
                ReportPropertyChanging("Severity");
                // Severity is a byte, so any value from 0 to 255 is stored; no range check beyond
                // the type itself is applied.
                _Severity = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Severity");
            }
        }
        private global::System.Byte _Severity;

        #endregion

    
    }

    #endregion
    
}
#pragma warning restore 1591
